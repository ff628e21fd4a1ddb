/*
 * Checks single game rules, each along one path of host-driven play: a ring's new blurs die
 * against that ring's own, a full ring stops fading if it loses a blur, and the outer ring's death
 * particle has a fixed size.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, one path each.
/// </summary>
public class RuleTests
{
    [Fact]
    public void onlyBlursOfOneRingRemoveEachOther() {
        Scene.play();
        GameObject outer = Host.Find("ring0");
        GameObject inner = Host.Find("ring1");
        Host.Click(inner);
        Host.Click(outer);
        // Each ring holds its first blur plus the one clicked in, two apiece.
        Host.Run(0.5f);
        Assert.Equal(2, Scene.blurs(outer).Count);
        Assert.Equal(2, Scene.blurs(inner).Count);
        string touch = Scene.printed(() => {
            Host.Click(outer);
            Host.Click(outer);
        });
        Assert.Equal(2, Scene.blurs(outer).Count);
        // Two more clicks on the outer ring sound two deaths and leave it at two blurs.
        Assert.Equal(2, Regex.Matches(touch, "sound blurDeath").Count);
    }

    [Fact]
    public void aFadeIsCancelledByLosingABlurWithinItsDelay() {
        Scene.play();
        GameObject ring = Host.Find("ring5");
        Scene.fill(ring, untilFading: false);
        Host.Click(Scene.blurs(ring)[0]);
        Host.Run(0.5f);
        // With 30 blurs and no fade waited for, one kill leaves 29 blurs and no fade 0.5 s later.
        Assert.False(Scene.fading(ring));
        Assert.Equal(29, Scene.blurs(ring).Count);
    }

    [Fact]
    public void theOuterRingsDeathParticleShrinksByOnePointThree() {
        Scene.play();
        Host.Click(Scene.blurs(Host.Find("ring0")).Single());
        // ring0's death particle shrinks to 1/1.3, about 0.769.
        Assert.Equal(1 / 1.3f, Host.Find("DeathParticle(Clone)").transform.localScale.x, 3);
    }
}
