/*
 * Builds SampleScene straight on Host: each prefab is assembled from new objects, wired by writing
 * its scripts' fields through reflection, then pulled out of the scene with Host.Prefab, so only
 * copies made by Instantiate ever get messages. A prefab has to exist before any field that refers
 * to it is set, which fixes the order of the blocks. The objects left in the scene get no message
 * here; Host.Frame wakes them on the next frame.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of loading SampleScene: its objects and prefabs, built from the scripts' own
/// fields. Art is blank placeholders: clips, sounds and materials have only a name, and animator
/// states a short length.
/// </summary>
public static class SampleSceneLoader
{
    public static void load() {
        // Must come first, because every GameObject constructor registers itself in Host.scene and
        // the reset tears down whatever is there.
        Host.Reset();

        GameObject deathParticle = new GameObject("DeathParticle");
        deathParticle.AddComponent<ParticleSystem>();
        set(deathParticle.AddComponent<DestroySelf>(), "timeAlive", 1f);
        // Removed before any frame runs, so the template itself never gets Start or Update; only
        // its copies do.
        Host.Prefab(deathParticle);

        GameObject deathSound = new GameObject("BlurDeathSound");
        deathSound.AddComponent<AudioSource>().clip = clip("blurDeath");
        set(deathSound.AddComponent<DestroySelf>(), "timeAlive", 1f);
        Host.Prefab(deathSound);

        GameObject blur = new GameObject("Blur") { tag = "Blur" };
        blur.AddComponent<SpriteRenderer>();
        // The first tuple becomes the default state, so BlurSpawn plays once the animator is
        // enabled; none of these clips calls an event at its end.
        animator(blur, ("BlurSpawn", 0.3f, null), ("BlurFadeToBlack", 1f, null), ("BlurESC", 0.5f, null));
        // Host multiplies this radius by lossyScale.x and compares the sum with the x-y distance,
        // so two blurs at scale 1 start to overlap when their centres are closer than 0.37.
        blur.AddComponent<Collider2D>().radius = 0.185f;
        blur.AddComponent<RotateAroundWorldCenter>();
        Blur blurScript = blur.AddComponent<Blur>();
        set(blurScript, "deathParticle", deathParticle);
        set(blurScript, "blurDeathSoundMaker", deathSound);
        Host.Prefab(blur);

        GameObject ringReflector = new GameObject("RingReflector");
        ringReflector.AddComponent<SpriteRenderer>();
        animator(ringReflector, ("RingReflectorPulse", 0.5f, "DestroySelfAnimEvent"), ("RingReflectorESC", 0.3f, "DestroySelfAnimEvent"));
        ringReflector.AddComponent<RingReflector>();
        Host.Prefab(ringReflector);

        GameObject ring = new GameObject("Ring");
        ring.AddComponent<SpriteRenderer>().material = new Material { name = "RingMaterial" };
        ring.AddComponent<AudioSource>().clip = clip("ringBlur");
        Animator ringAnimator = animator(ring, ("RingIdle", 0.5f, null), ("RingFadeToBlack", 1f, "fadeToBlackFinishedAnimEvent"));
        // Added apart from the helper because it needs a from state: setting the bool clicked true
        // plays it only while RingIdle plays, and after 0.2 s it calls setClickedToFalseAnimEvent.
        Host.AddState(ringAnimator, "clicked", 0.2f, "setClickedToFalseAnimEvent", "RingIdle");
        GameObject newBlur = new GameObject("NewBlur");
        newBlur.transform.parent = ring.transform;
        newBlur.transform.localPosition = new Vector3(0, -4.146f, -0.77f);
        animator(newBlur, ("NewBlurIdle", 0.5f, null), ("BlurDeath", 0.5f, null));
        newBlur.AddComponent<TrailRenderer>();
        // When a ring is instantiated, createrBlurChild is redirected to that copy's own NewBlur,
        // since it points inside the copied hierarchy; ringReflector and blur keep pointing at the
        // shared prefabs.
        Ring ringScript = ring.AddComponent<Ring>();
        set(ringScript, "ringReflector", ringReflector);
        set(ringScript, "created", clip("ringCreated"));
        set(ringScript, "blur", blur);
        set(ringScript, "createrBlurChild", newBlur);
        Host.Prefab(ring);

        GameObject destroyerRing = new GameObject("DestroyerRing");
        destroyerRing.AddComponent<SpriteRenderer>();
        destroyerRing.AddComponent<DestroyerRing>();
        Host.Prefab(destroyerRing);

        GameObject customBlur = new GameObject("CustomBlur");
        customBlur.AddComponent<AudioSource>().clip = clip("customBlurPress");
        animator(customBlur, ("customBlurSpawn", 1f, "animEvent"), ("customBlurRelease", 1f, "destroySelfAnimEvent"),
            ("customBlurESC", 1f, null));
        CustomBlur customBlurScript = customBlur.AddComponent<CustomBlur>();
        set(customBlurScript, "deepSfx", clip("deep"));
        set(customBlurScript, "created", clip("customBlurCreated"));
        set(customBlurScript, "ring", destroyerRing);
        // The four lights sit on a unit cross around the custom blur: i = 0 to 3 gives local
        // positions (1, 0), (0, 1), (-1, 0) and (0, -1).
        for (int i = 0; i < 4; i++) {
            GameObject light = new GameObject("Light" + i);
            light.transform.parent = customBlur.transform;
            light.transform.localPosition = new Vector3(i % 2 == 0 ? 1 - i : 0, i % 2 == 1 ? 2 - i : 0, 0);
            light.AddComponent<Lighter>();
            light.AddComponent<RotateAroundWorldCenterConstant>();
            light.AddComponent<SineMovement>().enabled = false;
            DestroySelf destroySelf = light.AddComponent<DestroySelf>();
            set(destroySelf, "timeAlive", 3f);
            destroySelf.enabled = false;
            animator(light, ("LightFade", 1f, null)).enabled = false;
            // Copies stay asleep too: Instantiate activates only children whose activeSelf is
            // true, so these scripts get no Start until SetActive(true).
            light.SetActive(false);
        }
        Host.Prefab(customBlur);

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<StressReceiver>();
        RipplePostProcessor ripple = camera.AddComponent<RipplePostProcessor>();
        ripple.RippleMaterial = new Material { name = "Ripple" };
        ripple.MaxAmount = 50;
        ripple.Friction = 0.9f;
        set(camera.AddComponent<TraumaInducer>(), "mainCamera", camera);

        GameObject canvasHelper = new GameObject("CanvasHelper");
        animator(canvasHelper, ("CanvasHelperFade", 1f, null)).enabled = false;

        GameObject warpLikeParticle = new GameObject("WarpLikeParticle");
        warpLikeParticle.AddComponent<ParticleSystem>();
        warpLikeParticle.AddComponent<WarpLikeParticles>();
        animator(warpLikeParticle, ("Warp", 2f, "quitGameAnimEvent")).enabled = false;

        GameObject ambientParticle = new GameObject("AmbientParticle");
        ambientParticle.AddComponent<ParticleSystem>();
        ambientParticle.AddComponent<AmbientParticle>();

        SampleScene sampleScene = new GameObject("SampleScene").AddComponent<SampleScene>();
        set(sampleScene, "warpLikeParticle", warpLikeParticle);
        set(sampleScene, "canvasHelper", canvasHelper);

        var credits = new List<GameObject>();
        for (int i = 1; i <= 3; i++) {
            credits.Add(new GameObject("Credit" + i));
            credits[i - 1].SetActive(false);
        }
        GameObject me = new GameObject("Me");
        set(me.AddComponent<URLOpener>(), "url", "https://example.com/author");
        me.SetActive(false);

        Vortex vortex = new GameObject("Vortex").AddComponent<Vortex>();
        // Disabled, so Host sends Vortex neither Start nor Update until something enables it; its
        // ring, customBlur and ringReflection point at prefabs.
        vortex.enabled = false;
        set(vortex, "clipDeath", clip("vortexDeath"));
        set(vortex, "ringReflection", ringReflector);
        set(vortex, "customBlur", customBlur);
        set(vortex, "ring", ring);
        set(vortex, "canvasChilds", credits);
        set(vortex, "me", new List<GameObject> { me });

        GameObject rawVortex = new GameObject("raw_Vortex");
        rawVortex.AddComponent<raw_Vortex>();
        animator(rawVortex, ("VortexTitle", 2f, "loadedAnimEvent"), ("hide", 0.5f, null));

        GameObject rawPlay = new GameObject("raw_Play");
        rawPlay.AddComponent<raw_Play>();
        // Disabled for now; once enabled it plays PlayAppear for 1 s and calls animFinishedEvent,
        // while the other states play only when named.
        animator(rawPlay, ("PlayAppear", 1f, "animFinishedEvent"), ("PlayEnlarge", 0.2f, null), ("PlayShrink", 0.2f, null),
            ("hide", 0.5f, null)).enabled = false;

        BTN_Play button = new GameObject("BTN_Play").AddComponent<BTN_Play>();
        set(button, "clickedSound", clip("click"));
        set(button, "hoverSound", clip("hover"));
        set(button, "rawPlay", rawPlay.GetComponent<raw_Play>());
    }

    /// <summary>
    /// Adds the states in the order given; as Host.AddState keeps the first name as default, the
    /// first tuple is what plays on enabling. Returned so callers can disable it or add more
    /// states.
    /// </summary>
    private static Animator animator(GameObject gameObject, params (string state, float length, string clipEvent)[] states) {
        Animator animator = gameObject.AddComponent<Animator>();
        foreach (var (state, length, clipEvent) in states) {
            Host.AddState(animator, state, length, clipEvent);
        }
        return animator;
    }

    private static AudioClip clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Reaches private fields too, so serialized privates can be wired. GetField gives null for a
    /// name the type does not declare, including private fields of a base class, and the call then
    /// throws NullReferenceException.
    /// </summary>
    private static void set(object script, string field, object value) {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
