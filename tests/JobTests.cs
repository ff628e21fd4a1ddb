/*
 * Plays the game's jobs end to end through Host, much as a user does, and checks what the user
 * would get: console lines caught by Scene.printed, animation, sound and particle state read from
 * Host.Describe and Host.Show, and object lifetimes through Unity's null rule, where a destroyed
 * object tests false. Time moves only through Host.Run and Host.Frame, so every assertion rests on
 * the order and length of the waits before it; lengthening a wait can carry a check past the step
 * it targets.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, each played on the start's own SampleScene as a user plays it.
/// </summary>
public class JobTests
{
    [Fact]
    public void titleAndPlay() {
        // Loads the scene by hand rather than through Scene.play, so the title screen is timed
        // from its own start.
        SampleSceneLoader.load();
        GameObject button = Host.Find("BTN_Play");
        Host.Run(2.5f);
        // The first hover, 2.5 s in, must make a sound but must not yet enlarge the button; the
        // second hover, 3.5 s in, must enlarge it.
        Host.Hover(button);
        // One frame lets the hover take effect before the printed sound is read.
        Assert.Contains("sound hover", Scene.printed(() => Host.Frame(Host.frameLength)));
        Assert.DoesNotContain("PlayEnlarge", Host.Describe(Host.Find("raw_Play")));
        Host.Hover(null);
        Host.Run(1);
        Host.Hover(button);
        Host.Frame(Host.frameLength);
        Assert.Contains("anim PlayEnlarge", Host.Describe(Host.Find("raw_Play")));
        // A click makes a sound and starts the hide animation on both the Play image and the
        // vortex image.
        Assert.Contains("sound click", Scene.printed(() => Host.Click(button)));
        Assert.Contains("anim hide", Host.Describe(Host.Find("raw_Play")));
        Assert.Contains("anim hide", Host.Describe(Host.Find("raw_Vortex")));
        Vortex vortex = Object.FindObjectOfType<Vortex>();
        // The Vortex script must still be off 0.5 s after the click and must be on by 0.6 s.
        Host.Run(0.5f);
        Assert.False(vortex.enabled);
        Host.Run(0.1f);
        Assert.True(vortex.enabled);
        Host.Hover(null);
        // Once the button is hidden and no longer hovered, clicking it again makes neither sound.
        Assert.DoesNotMatch("sound (click|hover)", Scene.printed(() => Host.Click(button)));
    }

    [Fact]
    public void buildingTheVortex() {
        Scene.play();
        // Ring i has x scale 1 − 0.15·i, so ring0 is 1 and ring5 is 0.25. Its pitch prints as 1.1
        // + i/75, e.g. 1.1 for ring0 and 1.167 for ring5.
        for (int i = 0; i < 6; i++) {
            GameObject ring = Host.Find("ring" + i);
            Assert.Equal(1 - 0.15f * i, ring.transform.localScale.x, 3);
            Assert.Contains($"pitch {1.1f + i / 75f:0.###}", Host.Describe(ring));
            // Each ring starts with exactly one blur.
            Transform blur = Assert.Single(Scene.blurs(ring)).transform;
            Vector3 before = blur.position;
            Host.Frame(Host.frameLength);
            // The sign of the z part of before × after gives the blur's turn about the origin over
            // one frame: even rings must turn clockwise (−1) and odd rings anticlockwise (+1).
            Assert.Equal(i % 2 == 0 ? -1 : 1, System.Math.Sign(before.x * blur.position.y - before.y * blur.position.x));
        }
        Assert.NotNull(Object.FindObjectOfType<CustomBlur>());
    }

    [Fact]
    public void playingARing() {
        SampleSceneLoader.load();
        Host.Run(4);
        Host.Click(Host.Find("BTN_Play"));
        Host.Run(1.7f);
        GameObject ring = Host.Find("ring0");
        Host.Click(ring);
        // At 1.7 s the ring has no blur even right after a click; 1.5 s later it has exactly one.
        Assert.Empty(Scene.blurs(ring));
        Host.Run(1.5f);
        Transform first = Scene.blurs(ring).Single().transform;
        Vector3 before = first.position;
        Host.Frame(Host.frameLength);
        // This is one frame's travel of the lone blur; once a second click adds a blur to the
        // ring, its travel over a frame must be shorter.
        float alone = Vector3.Distance(before, first.position);
        Host.Click(ring);
        before = first.position;
        Host.Frame(Host.frameLength);
        Assert.True(Vector3.Distance(before, first.position) < alone);
        Transform added = Scene.blurs(ring).Last().transform;
        // The added blur sits at local x scale 2 and, in world space, 4.146 from the z axis,
        // within 0.01.
        Assert.Equal(2, added.localScale.x, 3);
        Assert.Equal(4.146f, new Vector3(added.position.x, added.position.y, 0).magnitude, 2);
        // The pulse made by the click must be 1.045 to 1.065 wide 0.3 s on, and gone 0.3 s later.
        Transform pulse = Host.Find("RingReflector(Clone)").transform;
        Host.Run(0.3f);
        Assert.InRange(pulse.localScale.x, 1.045f, 1.065f);
        Host.Run(0.3f);
        Assert.False(pulse);
        Host.Run(15);
        // Without further clicks, blurs keep appearing on the ring, so after 15 s it holds more
        // than two.
        Assert.True(Scene.blurs(ring).Count > 2);
    }

    [Fact]
    public void killingBlurs() {
        Scene.play();
        Transform camera = Camera.main.transform;
        Vector3 rest = camera.position;
        GameObject blur = Scene.blurs(Host.Find("ring3")).Single();
        // Killing a blur of ring3 sounds at pitch 0.7 and removes the blur at once.
        Assert.Contains("sound blurDeath pitch 0.7", Scene.printed(() => Host.Click(blur)));
        Assert.False(blur);
        // Its death particle has x scale 1/3.5, about 0.286; the ring0 case in RuleTests gives
        // 1/1.3.
        Assert.Equal(1 / 3.5f, Host.Find("DeathParticle(Clone)").transform.localScale.x, 3);
        Host.Run(0.1f);
        // The camera must not move within 0.1 s of the kill, but must have moved by 0.25 s.
        Assert.Equal(rest, camera.position);
        Host.Run(0.15f);
        Assert.NotEqual(rest, camera.position);
    }

    [Fact]
    public void aRingFillingUp() {
        Scene.play();
        GameObject full = Host.Find("ring4");
        GameObject inner = Host.Find("ring5");
        Scene.fill(full);
        // A full ring fades out within 1.5 s with no blur-death sound and no death particle.
        Assert.DoesNotContain("blurDeath", Scene.printed(() => Host.Run(1.5f)));
        Assert.False(full);
        Assert.Null(Host.Find("DeathParticle(Clone)"));
        // The inner ring takes the name ring4, so no ring5 is left. It grows from 0.25 toward
        // ring4's scale of 1 − 0.15·4 = 0.4.
        Assert.Equal("ring4", inner.name);
        Assert.Null(Host.Find("ring5"));
        Assert.InRange(inner.transform.localScale.x, 0.4f, 0.42f);
    }

    [Fact]
    public void pressingTheOrb() {
        Scene.play();
        GameObject orb = Object.FindObjectOfType<CustomBlur>().gameObject;
        // Clicking the orb right after play makes no deep sound; 1 s later, pressing and holding
        // it does within 0.2 s.
        Assert.DoesNotContain("sound deep", Scene.printed(() => Host.Click(orb)));
        Host.Run(1);
        Host.Hover(orb);
        Host.Press();
        Assert.Contains("sound deep", Scene.printed(() => Host.Run(0.2f)));
        // While the orb is held, its _Amount reads 50. After release it no longer does, and
        // exactly one DestroyerRing is shown.
        Assert.Contains("_Amount 50 ", Host.Show());
        Host.Release();
        Host.Run(0.2f);
        Assert.DoesNotContain("_Amount 50 ", Host.Show());
        Assert.Single(Regex.Matches(Host.Show(), "DestroyerRing"));
        Host.Run(1);
        // One second after release, every ring is empty of blurs.
        Assert.All(Enumerable.Range(0, 6), i => Assert.Empty(Scene.blurs(Host.Find("ring" + i))));
        // A click straight away makes no deep sound, and one a second later does.
        Assert.DoesNotContain("sound deep", Scene.printed(() => Host.Click(orb)));
        Host.Run(1);
        Assert.Contains("sound deep", Scene.printed(() => Host.Click(orb)));
        Host.Run(1);
        Vortex vortex = Object.FindObjectOfType<Vortex>();
        // Three overlapping destroyAllBlurs runs, two of them started together, must not stop
        // ring0 from getting blurs or change its index.
        vortex.StartCoroutine(vortex.destroyAllBlurs());
        Host.Run(0.5f);
        vortex.StartCoroutine(vortex.destroyAllBlurs());
        vortex.StartCoroutine(vortex.destroyAllBlurs());
        Host.Run(0.45f);
        Host.Click(Host.Find("ring0"));
        Host.Run(1);
        Assert.NotEmpty(Scene.blurs(Host.Find("ring0")));
        Assert.Equal(0, vortex.getRingIndex(Host.Find("ring0")));
        // ring5 is filled away first, so only ring0 to ring4 remain to be checked; after the orb,
        // ring0 keeps scale 1 and all of them are empty.
        Scene.fill(Host.Find("ring5"));
        Host.Run(0.6f);
        Host.Click(orb);
        Host.Run(1.5f);
        Assert.Equal(1, Host.Find("ring0").transform.localScale.x, 3);
        Assert.All(Enumerable.Range(0, 5), i => Assert.Empty(Scene.blurs(Host.Find("ring" + i))));
    }

    [Fact]
    public void theEnd() {
        Scene.play();
        GameObject orb = Object.FindObjectOfType<CustomBlur>().gameObject;
        // Filling every ring ends the game: 1.1 s after the last fade, Light0 has no parent, its
        // SineMovement is on and the orb plays its release.
        Scene.fillAll();
        Host.Run(1.1f);
        GameObject light = Host.Find("Light0");
        Assert.Null(light.transform.parent);
        Assert.True(light.GetComponent<SineMovement>().enabled);
        Assert.Contains("anim customBlurRelease", Host.Describe(orb));
        Host.Run(1);
        // 2.1 s after the last fade, the orb and the Vortex object are gone and the light remains;
        // the warp particles play and the ambient ones have stopped looping.
        Assert.False(orb);
        Assert.True(light);
        Assert.Null(Host.Find("Vortex"));
        Assert.Contains("particles playing", Host.Describe(Host.Find("WarpLikeParticle")));
        Assert.DoesNotContain("looping", Host.Describe(Host.Find("AmbientParticle")));
        Host.Run(1.3f);
        // Credits appear in turn: at 3.4 s only Credit1 of the first two is shown, and by 6 s
        // Credit3 and Me are shown while the light is gone.
        Assert.True(Host.Find("Credit1").activeSelf);
        Assert.False(Host.Find("Credit2").activeSelf);
        Host.Run(2.6f);
        Assert.True(Host.Find("Credit3").activeSelf);
        Assert.True(Host.Find("Me").activeSelf);
        Assert.False(light);
    }

    [Fact]
    public void escape() {
        Scene.play();
        // A click on ring2 makes a pulse, so the escape fade can be checked on it too.
        Host.Click(Host.Find("ring2"));
        GameObject pulse = Host.Find("RingReflector(Clone)");
        GameObject ring = Host.Find("ring0");
        Host.Escape();
        // One frame after Escape, the ring, its blur, the orb and the pulse each play their own
        // escape animation.
        Host.Frame(Host.frameLength);
        Assert.Contains("anim RingFadeToBlack", Host.Describe(ring));
        Assert.Contains("anim BlurESC", Host.Describe(Scene.blurs(ring).Single()));
        Assert.Contains("anim customBlurESC", Host.Describe(Object.FindObjectOfType<CustomBlur>().gameObject));
        Assert.Contains("anim RingReflectorESC", Host.Describe(pulse));
        Host.Run(0.4f);
        // The ring is gone within 0.4 s, and the game quits between about 1.7 s and 2 s after
        // Escape.
        Assert.False(ring);
        Host.Run(1.3f);
        Assert.False(Host.quit);
        Assert.Contains("quit", Scene.printed(() => Host.Run(0.3f)));
        Assert.True(Host.quit);
    }

    [Fact]
    public void openingALink() {
        Scene.play();
        Scene.fillAll();
        // Seven seconds after all rings have faded, Me is shown; each click on it must print its
        // own open-url line.
        Host.Run(7);
        GameObject me = Host.Find("Me");
        string clicks = Scene.printed(() => {
            Host.Click(me);
            Host.Click(me);
        });
        Assert.Equal(2, Regex.Matches(clicks, "open url https://example.com/author").Count);
    }
}
