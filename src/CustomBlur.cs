/*
 * Drives the special blur. On Start it announces itself through customBlurSpawned. An animation
 * event then reveals its children one by one, and only after that are clicks accepted. A left
 * click raises customBlurPressed, plays two sounds, spawns a destroyer ring and starts
 * Vortex.destroyAllBlurs, and a 2.3-second cooldown follows. When Vortex reports no rings left, it
 * detaches its children, raises childrenDeattached and plays its release animation, whose event
 * destroys the object and so raises customBlurDestroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class CustomBlur : MonoBehaviour {
    [SerializeField] private AudioClip deepSfx;
    [SerializeField] private GameObject ring;
    private readonly float maxSpeed = 13;
    private readonly float cooldown = 2.3f;
    public delegate void ChildrenDeattached();
    public delegate void CustomBlurDestroyed();
    public delegate void CustomBlurPressed();
    public delegate void CustomBlurSpawned(CustomBlur customBlur);
    public static event CustomBlurSpawned customBlurSpawned;
    public static event CustomBlurPressed customBlurPressed;
    public static event ChildrenDeattached childrenDeattached;
    public static event CustomBlurDestroyed customBlurDestroyed;
    [SerializeField] private AudioClip created;
    private float timePressed;
    private bool pressed = false;
    /// <summary>
    /// Stays false until enableChilds has shown every child; OnMouseDown ignores clicks until then.
    /// </summary>
    private bool fullLoaded = false;
    private bool released = false;

    private bool isOnCooldown = false;
    private float cooldownTimeIncrementer;

    private AudioSource audioSource;

    /// <summary>
    /// Time is counted only during a cooldown. Once the count passes 2.3 seconds, the cooldown ends
    /// and the counter returns to zero for the next press.
    /// </summary>
    private void Update() {
        if (isOnCooldown) {
            cooldownTimeIncrementer += Time.deltaTime;
        }

        if (cooldownTimeIncrementer > cooldown) {
            isOnCooldown = false;
            cooldownTimeIncrementer = 0;
        }
    }

    private void Awake() {
        audioSource = GetComponent<AudioSource>();
    }

    public bool isPressed() {
        return pressed;
    }

    private void Start() {
        AudioSource.PlayClipAtPoint(created, Camera.main.transform.position);
        customBlurSpawned?.Invoke(this);
    }

    public float getSpeedUp() {
        return timePressed;
    }

    private void animEvent() {
        StartCoroutine(enableChilds());
    }

    /// <summary>
    /// Activates one child every 0.05 seconds, waiting before each one. With 4 children, for
    /// example, the last appears after 0.2 seconds, and only then is fullLoaded set.
    /// </summary>
    private IEnumerator enableChilds() {
        foreach (Transform child in gameObject.transform) {
            yield return new WaitForSeconds(0.05f);
            child.gameObject.SetActive(true);
        }

        fullLoaded = true;
    }

    private void OnEnable() {
        Vortex.noRingsLeft += letGo;
        SampleScene.escPressed += onESCPressed;
    }

    private void OnDisable() {
        Vortex.noRingsLeft -= letGo;
        SampleScene.escPressed -= onESCPressed;
    }

    private void onESCPressed() {
        GetComponent<Animator>().Play("customBlurESC");
    }
    
    

    /// <summary>
    /// Setting released blocks any further clicks. Detaching comes before the event, so the
    /// subscribed Lighter instances switch from orbiting to sine movement while no longer parented
    /// here.
    /// </summary>
    private void letGo() {
        released = true;
        transform.DetachChildren();
        childrenDeattached?.Invoke();
        GetComponent<Animator>().Play("customBlurRelease");
    }

    private void OnDestroy() {
        customBlurDestroyed?.Invoke();
        StopAllCoroutines();
    }


    private void destroySelfAnimEvent() {
        Destroy(gameObject);
    }

    private void OnMouseDown() {
        // Requires the children to be fully shown, no release yet and no cooldown running, and the
        // button down must be the left one.
        if (!released && fullLoaded && Input.GetMouseButtonDown(0) && !isOnCooldown) {
            
            pressed = true;
            customBlurPressed?.Invoke();
            playDeepSfx();
            playAudioSourceSound();
            // The first of these five calls sets isOnCooldown, so the other four spawn nothing.
            createDestroyerRing();
            createDestroyerRing();
            createDestroyerRing();
            createDestroyerRing();
            createDestroyerRing();
            StartCoroutine(FindObjectOfType<Vortex>().destroyAllBlurs());
        }
    }

    private void playDeepSfx() {
        AudioSource.PlayClipAtPoint(deepSfx, Camera.main.transform.position);
    }

    private void playAudioSourceSound() {
        AudioSource.PlayClipAtPoint(audioSource.clip, Camera.main.transform.position);
    }

    private void createDestroyerRing() {
        if (!isOnCooldown) {
            Instantiate(ring, Vector3.zero, Quaternion.identity);
            isOnCooldown = true;
        }
    }

    /// <summary>
    /// pressed is read by RipplePostProcessor and stays true until the left button comes back up.
    /// </summary>
    private void OnMouseUp() {
        if (Input.GetMouseButtonUp(0)) {
            pressed = false;
        }
    }
    
}
