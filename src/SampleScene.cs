/*
 * Listens for the Escape key. On a press it broadcasts escPressed to every subscriber and enables
 * the animators of the helper canvas and the warp particle. When the custom blur is destroyed, it
 * runs the Vortex's final-text coroutine on this component.
 */
using UnityEngine;

public class SampleScene : MonoBehaviour
{
    
    [SerializeField] private GameObject warpLikeParticle;
    [SerializeField] private GameObject canvasHelper; 
    private Vortex vortex;
    public delegate void ESCPressed();
    public static event ESCPressed escPressed;
    
    // Start is called before the first frame update
    void Start()
    {
        // The Vortex is found in Start, so showCreditsText needs one to exist in the scene.
        vortex = FindObjectOfType<Vortex>();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            escPressed?.Invoke();
            canvasHelper.GetComponent<Animator>().enabled = true;
            warpLikeParticle.GetComponent<Animator>().enabled = true;
        }
    }

    private void OnEnable() {
        CustomBlur.customBlurDestroyed += showCreditsText;
    }

    private void OnDisable() {
        CustomBlur.customBlurDestroyed -= showCreditsText;
    }

    private void showCreditsText() {
        StartCoroutine(vortex.showFinalText());
    }
}
