/*
 * Opens the serialized url with Application.OpenURL whenever its UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class URLOpener : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private string url;
    
    public void OnPointerClick(PointerEventData eventData) {
        Application.OpenURL(url);
    }
}
