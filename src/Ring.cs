/*
 * Manages one ring of the vortex and the blurs that orbit it. The ring spawns a blur every few
 * seconds and on click, parents each blur to itself, and passes its direction and current blur
 * count to every blur. When the count reaches the maximum, it fades itself and its blurs to black,
 * and the end event of that animation asks the Vortex to destroy the ring. Blur destruction
 * requests go to every ring, and each ring acts only when the named ring matches its own name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ring : MonoBehaviour {

    /// <summary>
    /// Kept in spawn order; destroyBlurs depends on repeatedly removing the element at index 0.
    /// </summary>
    private List<GameObject> blurs = new List<GameObject>();
    [SerializeField] private GameObject ringReflector;
    [SerializeField] private Vortex vortex;
    [SerializeField] private AudioClip created;
    private bool enableClick = false;
    private int ringDirection = -1;
    [SerializeField] private GameObject blur;
    [SerializeField] private GameObject createrBlurChild;

    private AudioSource audioSource;

    private int maxNumberOfBlurs = 3;
    /// <summary>
    /// Kept alongside blurs.Count. createBlur refuses to go past maxNumberOfBlurs, and reaching
    /// that number starts the fade.
    /// </summary>
    private int currentNumberOfBlurs;

    private void Awake() {
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        vortex = FindObjectOfType<Vortex>();
        
        changePitch();
        AudioSource.PlayClipAtPoint(created, Vector3.zero);
        StartCoroutine(createBlurIdle());
    }

    private IEnumerator createBlurIdle() {
        while (true) {
            // Waits 8 to 14 whole seconds, because the int upper bound is exclusive, minus a fifth
            // of a second per ring. With 10 rings, for example, the wait is 6 to 12 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(8, 15) - vortex.getNumberOfRings() / 5f);
            createBlur();
        }
    }

    

    private void changePitch() {
        char myChar = name[name.Length -1];
        int index = int.Parse("0" + myChar);
        // Adds 1/75 per index digit. A name ending in '3' gives 1.1 + 0.04 = 1.14.
        audioSource.pitch = 1.1f + (index - 0)/75f ;
    }
    

    public void createBlur()
    {
        if (currentNumberOfBlurs < maxNumberOfBlurs) {
            //Instantiate blur
            GameObject blurObj = Instantiate(blur, Vector3.zero, Quaternion.identity);
            // Set blur as ring's child
            blurObj.transform.parent = gameObject.transform;
            // Change blur's position to (0, -4.146, -0.77)f
            blurObj.transform.localPosition = new Vector3(0, -4.146f, -0.77f);
            // Change blur's local Scale equal to ring's local scale
            blurObj.transform.localScale = gameObject.transform.localScale;
            // Each blur ends up one unit larger per axis than the ring, so a ring at scale 2 gives
            // blurs at scale 3.
            blurObj.transform.localScale += new Vector3(1, 1, 1);
            // Change Blur's material to ring's
            blurObj.GetComponent<SpriteRenderer>().material = this.GetComponent<SpriteRenderer>().material;
            
            // Add blur to blurs list
            blurs.Add(blurObj);
            // Update ring's blurs direction
            updateBlursDirection();
            // Speed is taken from blurs.Count, so each added blur slows every blur on this ring
            // through RotateAroundWorldCenter.
            updateBlursRotationSpeed();
            incrementCurrentNumberOfBlurs();

            audioSource.Play();
        }
    }

    public void setEnableClick(bool enable) {
        enableClick = enable;
    }

    public void setDirection(int direction) {
        ringDirection = direction;
    }

    public void updateBlursDirection() {
        foreach (GameObject blur in blurs)
        {
            blur.GetComponent<Blur>().setDirection(ringDirection);
        }
    }

    /// <summary>
    /// Every ring receives each Blur.requestingDestruction, so comparing names keeps the other
    /// rings from acting. Two rings sharing a name would both decrement their counts.
    /// </summary>
    public void destroyBlur(GameObject blur, Ring ring) {
        if (gameObject.name.Equals(ring.name)) {
            currentNumberOfBlurs--;
            blurs.Remove(blur);
            Destroy(blur);
            updateBlursRotationSpeed();
        }
    }

    /// <summary>
    /// The count is captured first because destroyBlur shrinks the list; each pass removes the
    /// current first blur.
    /// </summary>
    public void destroyBlurs() {
        int size = blurs.Count;
        for (int i = 0; i < size; i++) {
            destroyBlur(blurs[0], this);
        }
    }

    public int getNumberOfBlurs() {
        return blurs.Count;
    }
    
    private void OnMouseOver() {
        // Clicks are ignored until setEnableClick(true) is called from outside.
        if (enableClick) {
            if (Input.GetMouseButtonDown(0)) {
                GetComponent<Animator>().SetBool("clicked", true);
                createBlur();
                createRingReflector();
            }
        }
    }

    private void createRingReflector() {
        GameObject ringReflectorObj = Instantiate(ringReflector, this.gameObject.transform.position, Quaternion.identity);
        ringReflectorObj.transform.localScale = gameObject.transform.localScale;
    }
    

    /// <summary>
    /// Called by an animation event to reset the clicked parameter that OnMouseOver set.
    /// </summary>
    private void setClickedToFalseAnimEvent() {
        GetComponent<Animator>().SetBool("clicked", false);
    }
    
    private void OnEnable() {
        Blur.requestingDestruction += destroyBlur;
        SampleScene.escPressed += onESCPressed;
    }

    private void OnDisable() {
        Blur.requestingDestruction -= destroyBlur;
        SampleScene.escPressed -= onESCPressed;
    }
    
    private void onESCPressed() {
        // On ESC the fade-to-black animation runs at three times normal speed.
        GetComponent<Animator>().speed = 3;
        GetComponent<Animator>().Play("RingFadeToBlack");
    }

    public int getIndex() {
        char myChar = name[name.Length - 1];
        return int.Parse("0" + myChar);
    }
    
    private void updateBlursRotationSpeed() {
        foreach (GameObject blur in blurs)
        {
            blur.GetComponent<Blur>().setRotationSpeed(this.blurs.Count);
        }
    }

    private void incrementCurrentNumberOfBlurs() {
        this.currentNumberOfBlurs++;
        // The fade waits 0.33 seconds, and fadeToBlack checks the count again, so a blur destroyed
        // within that window cancels the fade.
        if (currentNumberOfBlurs == this.maxNumberOfBlurs) {
            Invoke(nameof(fadeToBlack), 0.33f);
        }
    }

    private void fadeToBlack() {
        if (currentNumberOfBlurs == this.maxNumberOfBlurs) {
            fadeCreaterBlur();
            GetComponent<Animator>().Play("RingFadeToBlack");
            foreach (GameObject blur in blurs) {
                blur.GetComponent<Animator>().Play("BlurFadeToBlack");
            }

            foreach (Transform child in transform) {
                // Children whose names contain "New" have their TrailRenderer switched off while
                // the ring fades.
                if (child.name.Contains("New")) {
                    child.gameObject.GetComponent<TrailRenderer>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Called at the end of the fade animation; from here the Vortex handles removing this ring.
    /// </summary>
    private void fadeToBlackFinishedAnimEvent() {
        vortex.destroyRing(gameObject);
    }

    public void setMaxNumberOfBlurs(int newMax) {
        this.maxNumberOfBlurs = newMax;
    }
    
    private void fadeCreaterBlur() {
        createrBlurChild.GetComponent<Animator>().Play("BlurDeath");
    }

    /// <summary>
    /// Adds 0.01 per axis after each wait until x reaches finalScale. The null check ends the
    /// coroutine if the ring is destroyed while it runs.
    /// </summary>
    public IEnumerator rescale(float finalScale) {
        while (transform.localScale.x < finalScale) {
            yield return new WaitForSeconds(Time.deltaTime);
            if (this == null || gameObject == null) {
                yield break;
            }
            gameObject.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
        }
    }

    private void OnDestroy() {
        StopAllCoroutines();
    }
}
