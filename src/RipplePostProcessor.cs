/*
 * Draws the camera image through RippleMaterial every frame. While the custom blur announced by
 * customBlurSpawned is held with the left button, the ripple amount is reset to MaxAmount at the
 * mouse position.
 */
using UnityEngine;

public class RipplePostProcessor : MonoBehaviour
{
    public Material RippleMaterial;
    public float MaxAmount = 50;
    [Range(0, 1)]
    public float Friction = 0.90f;
    private float Amount;

    private CustomBlur customBlur;

    private void OnEnable() {
        CustomBlur.customBlurSpawned += setCustomBlur;
    }

    private void OnDisable() {
        CustomBlur.customBlurSpawned -= setCustomBlur;
    }

    private void setCustomBlur(CustomBlur cb) {
        this.customBlur = cb; 
    }

    void Update()
    {
        if (customBlur) {
            
            if (Input.GetMouseButton(0) && customBlur.isPressed()) 
            {
                Amount = MaxAmount;
                Vector3 center = Input.mousePosition;
                RippleMaterial.SetFloat("_CenterX", center.x);
                RippleMaterial.SetFloat("_CenterY", center.y);
            }

            RippleMaterial.SetFloat("_Amount", Amount);
            // Decays every frame. With Friction 0.9 and MaxAmount 50, it is 45 one frame later and
            // about 17 after ten frames.
            Amount *= Friction;
        }
    }

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        Graphics.Blit(src, dst, RippleMaterial);
    }
}
