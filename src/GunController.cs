/*
 * Fires bullets taken from PlayerBulletPool along the gun's up axis. Shots happen on demand
 * through FireBullet or, when autofireOn is set, every fireRate seconds after a first delay of
 * fireRate. Each shot tags the bullet with this gun's bulletType and plays the EarthAudio clip.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
    public AudioSource EarthAudio;

    public float LaserVolume = 0.5f;

    public float bulletVelocity = 1f;
    public float fireRate = 0.1f;
    public PlayerBulletPool.BulletType bulletType;
    public bool autofireOn;

    void Start()
    {
        
        if (autofireOn)	InvokeRepeating("Autofire", fireRate, fireRate);
    }

    void Update()
    {
    }
    public void Autofire()
    {
        
        FireBullet(transform.rotation);
    }

    public void FireBullet(Quaternion rotation)
    {
        GameObject bullet = PlayerBulletPool.SharedInstance.GetPooledObject(bulletType);
        // An empty pool result means no shot and no sound.
        if (bullet)
        {
            bullet.SetActive(true);
            bullet.transform.position = this.transform.position;

            // The speed is 10 times bulletVelocity along transform.up, so a value of 1 gives 10
            // units per second; the rotation argument only turns the bullet.
            Vector3 movedirection = transform.up * 10f;
            bullet.transform.position = transform.position + transform.up;
            bullet.transform.rotation = rotation;
            bullet.GetComponent<ProjectileController>().bulletType = bulletType;
            bullet.GetComponent<Rigidbody2D>().velocity = movedirection * bulletVelocity;
            EarthAudio.PlayOneShot(EarthAudio.clip);
        }
    }
}
