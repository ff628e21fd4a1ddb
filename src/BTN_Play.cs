/*
 * Handles the play button. Hovering plays a sound, and once raw_Play has raised animFinished,
 * hovering enlarges rawPlay and leaving shrinks it. The first click plays a sound and raises the
 * static playClicked event. Nothing in this code resets pressed, so after that click every pointer
 * handler here does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BTN_Play : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private AudioClip clickedSound;
    [SerializeField] private AudioClip hoverSound;
    
    public delegate void PlayClicked();
    public static event PlayClicked playClicked;
    /// <summary>
    /// Set only by the raw_Play.animFinished callback; until then hovering plays its sound but
    /// rawPlay is never resized.
    /// </summary>
    private bool playAnimFinished = false;


    private bool pressed = false;
    [SerializeField] private raw_Play rawPlay;

    /// <summary>
    /// The pressed flag makes the click sound and playClicked happen only once per instance.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (!pressed) {
            AudioSource.PlayClipAtPoint(clickedSound, Camera.main.transform.position);
            pressed = true;
            
            playClicked?.Invoke();
            
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        if (!pressed) {
            AudioSource.PlayClipAtPoint(hoverSound, Camera.main.transform.position);
            if (playAnimFinished) {
                rawPlay.enlarge();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (!pressed) {
            if (playAnimFinished) {
                rawPlay.shrink();
            }
        }
    }
    
    private void OnEnable() {
        raw_Play.animFinished += setPlayAnimFinished;
    }
    private void OnDisable() {
        raw_Play.animFinished -= setPlayAnimFinished;
    }
    private void setPlayAnimFinished() {
        playAnimFinished = true;
    }

    
    
}
