/*
 * Drives this object's Animator: it starts animating once raw_Vortex reports its text loaded, and
 * on a BTN_Play click sets the hide parameter and 0.6 s later enables the scene's Vortex, whose
 * Start then builds the rings. An animation event relays animFinished.
 */
using UnityEngine;

public class raw_Play : MonoBehaviour
{
    public delegate void AnimFinished();

    public static event AnimFinished animFinished;

    void OnEnable()
    {
        raw_Vortex.vortexTextLoaded += show;
        BTN_Play.playClicked += hide;
    }

    private void OnDisable()
    {
        raw_Vortex.vortexTextLoaded -= show;
        BTN_Play.playClicked -= hide;
    }

    void show()
    {
        GetComponent<Animator>().enabled = true;
    }

    void hide()
    {
        GetComponent<Animator>().SetBool("hide", true);
        // Invoke finds the method by this name, so renaming enableVortex stops the Vortex from
        // being enabled.
        Invoke("enableVortex", 0.6f);
    }

    void enableVortex()
    {
        FindObjectOfType<Vortex>().enabled = true;
    }

    public void enlarge()
    {
        GetComponent<Animator>().Play("PlayEnlarge");
    }

    public void shrink()
    {
        GetComponent<Animator>().Play("PlayShrink");
    }

    // -------------- ANIM EVENTS: ------------- 

    void animFinishedEvent()
    {
        animFinished?.Invoke();
    }
}
