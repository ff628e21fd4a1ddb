/*
 * Keeps its particle system stopped until CustomBlur raises customBlurDestroyed, then plays it; an
 * animation event can quit the application.
 */
using UnityEngine;

public class WarpLikeParticles : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<ParticleSystem>().Stop();
        CustomBlur.customBlurDestroyed += enableSelf;
    }

    void OnDisable()
    {
        CustomBlur.customBlurDestroyed -= enableSelf;
    }

    void enableSelf()
    {
        GetComponent<ParticleSystem>().Play();
    }

    void quitGameAnimEvent()
    {
        //quit game..)
        Application.Quit();
    }
}
