/*
 * Controls one blur that orbits with the ring it is parented to. Clicking it, or its touching
 * another blur of the same ring, raises requestingDestruction. Every Ring receives that event, and
 * the matching ring destroys the blur. OnDestroy then raises blurDestroyed and spawns a sound and
 * particle, but only if faded was cleared first. Rotation speed and direction are passed on to
 * RotateAroundWorldCenter.
 */
using UnityEngine;

public class Blur : MonoBehaviour
{
    [SerializeField] private GameObject deathParticle;
    [SerializeField] private GameObject blurDeathSoundMaker;
    public delegate void RequestingDestruction(GameObject blur, Ring ring);
    public static event RequestingDestruction requestingDestruction;
    public delegate void BlurDestroyed();
    public static event BlurDestroyed blurDestroyed;
    /// <summary>
    /// Set in OnApplicationQuit so OnDestroy spawns no sound or particle while the application is
    /// shutting down.
    /// </summary>
    private bool quitting = false;

    Ring myRing;
    /// <summary>
    /// Starts true, so a destruction that did not clear it is silent. A click, a same-ring
    /// collision or customBlurPressed clears it, and OnDestroy then plays the death effects.
    /// </summary>
    private bool faded = true;

    RotateAroundWorldCenter rotateAroundWorldCenter;
    private void Awake() {
        rotateAroundWorldCenter = GetComponent<RotateAroundWorldCenter>();
    }

    void Start()
    {
        if (gameObject.transform.parent) {
            myRing = gameObject.transform.parent.gameObject.GetComponent<Ring>();
        }
        
    }

    private void OnMouseOver() {
        GetComponent<Animator>().SetBool("mouseOver", true);
        // Clears faded before requesting destruction, so the destroy request from a click always
        // produces the sound and particle.
        if (Input.GetMouseButtonDown(0)) {
            faded = false;
            requestingDestruction?.Invoke(gameObject, myRing);
            
        }
    }

    private void OnMouseExit() {
        GetComponent<Animator>().SetBool("mouseOver", false);
    }


    private void playDestroyedSound() {
        GameObject sound = Instantiate(blurDeathSoundMaker, transform.position, Quaternion.identity);
        // The last character of the ring's name is read as a digit. For example, a name ending in
        // '3' lowers the pitch by 0.3. If that character is not a digit, int.Parse throws.
        char myChar = myRing.name[myRing.name.Length -1];
        int index = int.Parse("0" + myChar);
        sound.GetComponent<AudioSource>().pitch -= index /10f;
        sound.GetComponent<AudioSource>().Play();
    }

    public void setRotationSpeed(int speed) {
        this.rotateAroundWorldCenter.setInverseScale(speed);
    }

    public void setDirection(int direction) {
        this.rotateAroundWorldCenter.setDirection(direction);
    }

    /// <summary>
    /// Only a blur whose ring has the same name as this one counts. The other blur is the one
    /// requested for destruction, not this one.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag.Equals("Blur") &&
            collision.gameObject.GetComponent<Blur>().myRing.name.Equals(myRing.name)) {
            
            faded = false;
            requestingDestruction?.Invoke(collision.gameObject, collision.gameObject.GetComponent<Blur>().myRing);
        }
    }

    private void OnDestroy() {
        if (!quitting) {
            StopAllCoroutines();
            if (!faded) {
                blurDestroyed?.Invoke();
                playDestroyedSound();
                makeDestroyedParticle();
            }
        }
    }

    private void makeDestroyedParticle() {
        GameObject particle =  Instantiate(deathParticle, gameObject.transform.position, Quaternion.identity);
        // Ring index 0 divides the particle scale by 1.3. Any other index divides it by index +
        // 0.5, so index 1 gives 1.5 and index 3 gives 3.5, and the particles shrink for higher
        // indices.
        if (myRing.getIndex().Equals(0)) {
            particle.transform.localScale /= 1.3f;
            return;
        }
        particle.transform.localScale /= (myRing.getIndex() + 1 - 0.5f);
    }
    
    private void OnApplicationQuit() {
        quitting = true;
    }

   private void onEscPressed() {
        GetComponent<Animator>().Play("BlurESC");
    }
   
    private void OnEnable() {
        SampleScene.escPressed += onEscPressed;
        CustomBlur.customBlurPressed += notFaded;
    }
    private void OnDisable() {
        SampleScene.escPressed -= onEscPressed;
        CustomBlur.customBlurPressed -= notFaded;
    }

    private void notFaded() {
        faded = false;
    }

}
