/*
 * Stops this particle system from looping when Vortex raises vortexDestroyed, so it finishes its
 * current cycle and then stops emitting.
 */
using UnityEngine;

public class AmbientParticle : MonoBehaviour
{
    private void OnEnable() {
        Vortex.vortexDestroyed += onVortexDestroyed;
    }

    private void OnDisable() {
        Vortex.vortexDestroyed -= onVortexDestroyed;
    }

    private void onVortexDestroyed() {
        var main = GetComponent<ParticleSystem>().main;
        main.loop = false;
    }
}
