using UnityEngine;

/// <summary>
/// A pooled bullet: reports to its type's active counter, damages what it hits and goes back to
/// the pool on a hit or after lifeTime seconds.
/// </summary>
public class ProjectileController : MonoBehaviour
{
    public PlayerBulletPool.BulletType bulletType;
    public int damage = 1;
    public float lifeTime = 3f;

    void OnEnable()
    {
        PlayerBulletPool.SharedInstance.AddActive(bulletType);
        Invoke("ReturnToPool", lifeTime);
    }

    void OnDisable()
    {
        CancelInvoke();
        PlayerBulletPool.SharedInstance.RemoveActive(bulletType);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        IHitable hit = collision.gameObject.GetComponent<IHitable>();
        hit?.Hit(damage);

        // ParticleSystemAutoDestroy removes the explosion from the count and hands it back.
        GameObject explosion = ExplosionPoolController.SharedInstance.GetPooledObject();
        if (explosion)
        {
            explosion.transform.position = transform.position;
            explosion.SetActive(true);
            ExplosionPoolController.SharedInstance.AddActive();
        }
        ReturnToPool();
    }

    void ReturnToPool()
    {
        gameObject.SetActive(false);
    }
}
