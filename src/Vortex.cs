/*
 * Builds and tears down a stack of concentric rings. Start runs createVortex, which spawns six
 * rings at shrinking scales, switches on each one's blur and clicking from smallest to largest,
 * and spawns a custom blur. destroyRing removes a ring and lets the later rings grow into its
 * place through rescaleOther. Once the list is empty, destroyRing raises noRingsLeft and plays
 * createReflections, which ends by destroying this object and so raises vortexDestroyed. The rings
 * list is kept largest first, and each ring's name number is its list position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

public class Vortex : MonoBehaviour
{
    [SerializeField]
    private AudioClip clipDeath;
    [SerializeField]
    private GameObject ringReflection;
    [SerializeField]
    private GameObject customBlur;
    [SerializeField]
    private GameObject ring;
    [SerializeField]
    private List<GameObject> canvasChilds;
    [SerializeField]
    private List<GameObject> me;

    /// <summary>
    /// Starts at 1.0 and drops by scaleDecrement per ring, so six rings get about 1.0, 0.85, 0.70,
    /// 0.55, 0.40 and 0.25; createReflections reuses both fields.
    /// </summary>
    private float scale = 1.0f;
    private float scaleDecrement = 0.15f;
    /// <summary>
    /// Guards destroyAllBlurs so a call made while a walk is running does nothing.
    /// </summary>
    private bool destroyAllBlursRunning = false;

    private List<GameObject> rings = new List<GameObject>();
    private ObservableCollection<GameObject> ringss = new ObservableCollection<GameObject>();

    public delegate void NoRingsLeft();

    public static event NoRingsLeft noRingsLeft;

    public delegate void VortexDestroyed();

    public static event VortexDestroyed vortexDestroyed;

    void Start()
    {
        StartCoroutine(createVortex());
    }

    public void createRing()
    {
        if (scale > 0)
        {
            rings.Add(Instantiate(ring, Vector3.zero, Quaternion.identity));
            rings[rings.Count - 1].transform.localScale *= scale;
            rings[rings.Count - 1].name = "ring" + (rings.Count - 1);
            rings[rings.Count - 1].GetComponent<Ring>().setMaxNumberOfBlurs(30);

            // Every second ring (the 2nd, 4th and 6th) is set clockwise; the others keep the
            // direction Ring starts with.
            if (rings.Count % 2 == 0)
            {
                rings[rings.Count - 1].GetComponent<Ring>().setDirection(direction.CW);
            }

            scale -= scaleDecrement;
        }
    }

    IEnumerator createReflections()
    {
        AudioSource.PlayClipAtPoint(clipDeath, Camera.main.transform.position);
        // Spawns reflections 0.11 s apart, growing 0.06, 0.12, 0.18 and then shrinking 0.2, 0.14,
        // 0.08, about 0.02 until scale is no longer positive; only then is the vortex destroyed.
        scale = 0.06f;
        scaleDecrement = 0.06f;
        while (scale < .2f)
        {
            yield return new WaitForSeconds(0.11f);
            GameObject reflection = Instantiate(ringReflection, Vector3.zero, Quaternion.identity);
            reflection.transform.localScale *= scale;
            scale += scaleDecrement;
        }
        scale = 0.2f;
        scaleDecrement = 0.06f;
        while (scale > 0)
        {
            yield return new WaitForSeconds(0.11f);
            GameObject reflection = Instantiate(ringReflection, Vector3.zero, Quaternion.identity);
            reflection.transform.localScale *= scale;
            scale -= scaleDecrement;
        }
        Destroy(gameObject);
    }

    public void destroyRing(GameObject ring)
    {
        ring.GetComponent<Ring>().getNumberOfBlurs();
        rings.Remove(ring);

        // Renames the remaining rings so each name number again matches its list position.
        int i = 0;
        foreach (GameObject g in rings)
        {
            g.name = "ring" + i;
            i++;
        }

        // Read before Destroy so they can be handed to rescaleOther for the ring that fills the
        // gap.
        var _scale = ring.transform.localScale.x;
        var _index = ring.GetComponent<Ring>().getIndex();

        Destroy(ring);

        if (rings.Count.Equals(0))
        {
            noRingsLeft?.Invoke();
            StartCoroutine(createReflections());
        }
        else
        {
            rescaleOther(_scale, _index);
        }
    }

    IEnumerator createVortex()
    {
        rings.Clear();
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.166f);
            createRing();
        }

        // Reversed so blurs and clicking switch on smallest ring first, then reversed back so the
        // list is largest first again for destroyRing and rescaleOther.
        rings.Reverse();

        foreach (GameObject ring in rings)
        {
            yield return new WaitForSeconds(0.12f);
            ring.GetComponent<Ring>().createBlur();
            ring.GetComponent<Ring>().setEnableClick(true);
        }

        rings.Reverse();
        Instantiate(customBlur, Vector3.zero, Quaternion.identity);
    }

    public int getNumberOfBlurs()
    {
        int cum = 0;
        foreach (GameObject ring in rings)
        {
            cum += ring.GetComponent<Ring>().getNumberOfBlurs();
        }

        return cum;
    }

    public int getRingIndex(GameObject ring)
    {
        // Returns rings.Count when the ring is not in the list.
        int i = 0;
        foreach (GameObject g in rings)
        {
            if (g.Equals(ring))
                break;
            i++;
        }

        return i;
    }

    void print()
    {
        Debug.Log("---------");
        foreach (GameObject ring in rings)
        {
            Debug.Log("ring: " + getRingIndex(ring));
        }
    }

    void rescaleOther(float lastScale, int lastIndex)
    {
        // The ring now at lastIndex takes the removed scale and each later ring takes its larger
        // neighbour's; walking from the end reads each neighbour before it changes. With 1.0,
        // 0.85, 0.70, 0.55 and 0.85 removed at index 1, 0.70 grows to 0.85 and 0.55 to 0.70.
        for (int i = rings.Count - 1; i >= lastIndex; i--)
        {
            if (i == lastIndex)
            {
                StartCoroutine(rings[i].GetComponent<Ring>().rescale(lastScale));
            }
            else
            {
                StartCoroutine(rings[i].GetComponent<Ring>().
                    rescale(rings[i - 1].transform.localScale.x));
            }
        }
    }

    IEnumerator reset()
    {
        // After reversing, rings[0] is the smallest ring; count is fixed first because destroyRing
        // shrinks the list.
        rings.Reverse();

        int count = rings.Count;
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(0.15f);
            destroyRing(rings[0]);
        }
    }

    void OnDestroy()
    {
        vortexDestroyed?.Invoke();
    }

    public IEnumerator showFinalText()
    {
        foreach (GameObject canvasChild in canvasChilds)
        {
            yield return new WaitForSeconds(1.3f);
            // Entries that are null or destroyed are skipped but still cost their 1.3 s wait.
            if (canvasChild)
            {
                canvasChild.SetActive(true);
            }
        }

        foreach (var meObject in me)
        {
            meObject.SetActive(true);
        }
    }

    public int getNumberOfRings()
    {
        return rings.Count;
    }

    public IEnumerator destroyAllBlurs()
    {
        if (!destroyAllBlursRunning)
        {
            destroyAllBlursRunning = true;
            float decrement = 0;
            // The rings are walked smallest first from a copy, so a ring that fades out and is
            // removed during the waits leaves the list and its order intact, and is skipped.
            foreach (GameObject ring in Enumerable.Reverse(rings.ToArray()))
            {
                yield return new WaitForSeconds(0.15f + decrement);
                if (ring)
                {
                    ring.GetComponent<Ring>().destroyBlurs();
                }
            }

            destroyAllBlursRunning = false;
        }
    }
}
