/*
 * Reacts to two broadcasts. When the custom blur detaches its children, this object stops its
 * constant orbit, starts sine movement and enables DestroySelf so it disappears after a delay. On
 * ESC it enables its Animator.
 */
using UnityEngine;

public class Lighter : MonoBehaviour
{
    public void deatch() {
        GetComponent<RotateAroundWorldCenterConstant>().enabled = false;
        GetComponent<SineMovement>().enabled = true;
        GetComponent<DestroySelf>().enabled = true;
    }


    private void OnEnable() {
        SampleScene.escPressed += onESCPressed;
        CustomBlur.childrenDeattached += deatch;

    }
    private void OnDisable() {
        SampleScene.escPressed -= onESCPressed;
        CustomBlur.childrenDeattached -= deatch;
    }
    private void onESCPressed() {
        GetComponent<Animator>().enabled = true;
    }


}
