/*
 * Raises vortexTextLoaded from an animation event on this object, and sets its Animator's hide
 * parameter when BTN_Play reports a click.
 */
using UnityEngine;

public class raw_Vortex : MonoBehaviour
{
    public delegate void VortexTextLoaded();

    public static event VortexTextLoaded vortexTextLoaded;

    void loadedAnimEvent()
    {
        vortexTextLoaded?.Invoke();
    }

    private void OnEnable()
    {
        BTN_Play.playClicked += hide;
    }

    private void OnDisable()
    {
        BTN_Play.playClicked -= hide;
    }

    void hide()
    {
        GetComponent<Animator>().SetBool("hide", true);
    }
}
