using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads SampleScene through the start's own loader and plays it through the host, as a user does.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The title, a click on Play, and the vortex built with its orb.
    /// </summary>
    public static void play() {
        SampleSceneLoader.load();
        Host.Run(4);
        Host.Click(Host.Find("BTN_Play"));
        Host.Run(3);
    }

    public static List<GameObject> blurs(GameObject ring) =>
        ring.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.tag == "Blur").ToList();

    /// <summary>
    /// Plays a ring full as a player does: clicks away the other rings' blurs, which slow every
    /// orbit, and clicks the ring whenever the point where blurs appear is clear of its blurs, up
    /// to its maximum; then, unless only that is asked, waits for its fade, filling it again if a
    /// blur spawned by itself onto another meanwhile.
    /// </summary>
    public static void fill(GameObject ring, bool untilFading = true) {
        for (int frame = 0; blurs(ring).Count < 30 || untilFading && !fading(ring); frame++) {
            Assert.True(frame < 3000, $"{ring.name} did not fill: {blurs(ring).Count} blurs");
            Vector3 spawn = ring.transform.Cast<Transform>().First(t => t.name == "NewBlur").position;
            GameObject stray = Enumerable.Range(0, 6).Select(i => Host.Find("ring" + i)).Where(r => r && r != ring).SelectMany(blurs).FirstOrDefault();
            if (stray) {
                Host.Click(stray);
            } else if (blurs(ring).Count < 30 && blurs(ring).All(b => Vector3.Distance(b.transform.position, spawn) >
                           2.02f * b.GetComponent<Collider2D>().radius * b.transform.localScale.x * ring.transform.localScale.x)) {
                Host.Click(ring);
            } else {
                Host.Frame(Host.frameLength);
            }
        }
    }

    /// <summary>
    /// Fills the rings from the smallest out, each after the last has gone; returns as the last fades.
    /// </summary>
    public static void fillAll() {
        for (int i = 5; i >= 0; i--) {
            fill(Host.Find("ring" + i));
            Host.Run(i > 0 ? 1.1f : 0);
        }
    }

    public static bool fading(GameObject ring) => Host.Describe(ring).Contains("RingFadeToBlack");

    public static string printed(Action action) {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
