/*
 * Replays the attached particle system each time the object is enabled. After 0.3 seconds it stops
 * the system, lowers ExplosionPoolController's active count and deactivates the object so the pool
 * can hand it out again.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour {
    private ParticleSystem ps;
	public Material trailMaterial;

    public void OnEnable()
    {
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Play();
        Invoke("Destroy", 0.3f);
    }

    public void Destroy()
    {
        CancelInvoke();
        GetComponent<ParticleSystem>().Stop();
        ExplosionPoolController.SharedInstance.RemoveActive();
        gameObject.SetActive(false);
    }
}
