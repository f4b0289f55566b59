/*
 * Checks the bullet and explosion pools. The bullet pool reuses idle bullets, grows when every
 * bullet is busy and recounts its active bullets. A fired bullet hits an enemy, leaves an
 * explosion and goes back to the pool.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using BulletType = PlayerBulletPool.BulletType;

public class PoolTests
{
    [Fact]
    public void BulletPoolHandsOutIdleBulletsGrowsWhenAllAreBusyAndRecountsEachSecond()
    {
        Quiet();
        var pool = PlayerBulletPool.SharedInstance;
        var idle = pool.GetPooledObject(BulletType.Enemy);
        Assert.Same(pool.enemyBulletPool[0], idle);
        Assert.Equal(BulletType.Enemy, idle.GetComponent<ProjectileController>().bulletType);

        // Every player bullet is made active and moved to (100 + i, 100), far from anything it
        // could hit.
        int busy = pool.playerBulletPool.Count;
        for (int i = 0; i < busy; i++)
        {
            pool.playerBulletPool[i].transform.position = new Vector3(100 + i, 100, 0);
            pool.playerBulletPool[i].SetActive(true);
        }
        // With no idle bullet left, the pool grows by increaseStep and hands out the newest one,
        // still inactive.
        var newest = pool.GetPooledObject(BulletType.Player);
        Assert.Equal(busy + pool.increaseStep, pool.playerBulletPool.Count);
        Assert.Same(pool.playerBulletPool.Last(), newest);
        Assert.False(newest.activeSelf);

        // A wrong count of 99 is recounted to the real number of busy bullets within a second.
        pool.currentlyActivePlayerPool = 99;
        Engine.Run(1);
        Assert.Equal(busy, pool.currentlyActivePlayerPool);

        Object.Destroy(pool.enemyBulletPool[0]);
        Engine.Frame();
        Assert.Null(pool.GetPooledObject(BulletType.Enemy));
    }

    [Fact]
    public void FiredBulletDamagesTheEnemyLeavesAnExplosionAndGoesBack()
    {
        Quiet();
        var gun = Find<GunController>();
        // A z rotation of -90 points the gun along +x, toward the enemy at (4, 0, 0). The bullet
        // starts 1 unit out at (1, 0) and moves at 10 * bulletVelocity.
        gun.transform.rotation = Quaternion.Euler(0, 0, -90);
        SpawnManager.Instance.SpawnSmall(new Vector3(4, 0, 0));
        var enemy = Find<Enemy>();
        var pool = PlayerBulletPool.SharedInstance;
        var explosions = ExplosionPoolController.SharedInstance;

        // A damage of MaxHP - 1 leaves the enemy alive after the first hit. Bullet 0 is reused for
        // the second shot, which kills it.
        pool.playerBulletPool[0].GetComponent<ProjectileController>().damage = enemy.MaxHP - 1;
        gun.FireBullet(gun.transform.rotation);
        var bullet = pool.playerBulletPool[0];
        Assert.True(bullet.activeSelf);
        Assert.Equal(1, bullet.transform.position.x, 3);
        Assert.Equal(0, bullet.transform.position.y, 3);
        Assert.Equal(10 * gun.bulletVelocity, bullet.GetComponent<Rigidbody2D>().velocity.x, 3);

        Engine.Run(0.3f);
        Assert.False(bullet.activeSelf);
        Assert.True(enemy);
        Assert.Equal(1, explosions.currentlyActiveExplosionPool);
        var explosion = explosions.explosionPool.Single(e => e.activeSelf);
        Assert.True((explosion.transform.position - enemy.transform.position).magnitude < 0.6f);

        gun.FireBullet(gun.transform.rotation);
        Engine.Run(0.3f);
        Assert.False(enemy);
        // The kill returns the first explosion to the pool, but a new one is active until about
        // 0.3 s later.
        Assert.False(explosion.activeSelf);
        Assert.Equal(1, explosions.currentlyActiveExplosionPool);
        Engine.Run(0.3f);
        Assert.Equal(0, explosions.currentlyActiveExplosionPool);
        Assert.Equal(0, pool.currentlyActivePlayerPool);

        // The identity rotation aims away from everything, so the bullet is only removed after its
        // lifeTime runs out.
        gun.transform.rotation = Quaternion.identity;
        gun.FireBullet(gun.transform.rotation);
        float lifeTime = bullet.GetComponent<ProjectileController>().lifeTime;
        Engine.Run(lifeTime - 0.1f);
        Assert.True(bullet.activeSelf);
        Engine.Run(0.2f);
        Assert.False(bullet.activeSelf);
    }
}
