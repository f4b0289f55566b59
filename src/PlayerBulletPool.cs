/*
 * Keeps two lists of pre-instantiated, inactive bullet objects, one for the player and one for
 * enemies, so shots can reuse objects instead of creating them. Start fills each list with
 * amountToPool copies, so the lists exist only after Start, while SharedInstance is set earlier in
 * Awake for other scripts to reach the pool. GetPooledObject hands out the first inactive object,
 * growing a pool by increaseStep when none is free. Active counts are moved by AddActive and
 * RemoveActive, recounted every second by CheckActivePool, and read each frame by Update to grow a
 * pool early when few free objects remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBulletPool : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so if two pools exist the one that wakes last is
    /// the one used.
    /// </summary>
    public static PlayerBulletPool SharedInstance;
    public List<GameObject> playerBulletPool;
    public List<GameObject> enemyBulletPool;
    public GameObject playerBulletObject;
    public GameObject enemyBulletObject;
    public int amountToPool;
    public int increaseStep = 5;
    /// <summary>
    /// Both counts are overwritten by each CheckActivePool scan, so any drift left by AddActive and
    /// RemoveActive calls lasts at most about a second.
    /// </summary>
    public int currentlyActivePlayerPool = 0;
    public int currentlyActiveEnemyPool = 0;
    public enum BulletType
    {
        Player,
        Enemy
    }

    void Awake()
    {
        SharedInstance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        //Create the player and enemy bullet pools
        playerBulletPool = new List<GameObject>();
        enemyBulletPool = new List<GameObject>();
        for (int i = 0; i < amountToPool; i++)
        {
            GameObject bullet = Instantiate(playerBulletObject);
            bullet.GetComponent<ProjectileController>().bulletType = BulletType.Player;
            bullet.SetActive(false);
            playerBulletPool.Add(bullet);

            GameObject enemyBullet = Instantiate(enemyBulletObject);
            enemyBullet.GetComponent<ProjectileController>().bulletType = BulletType.Enemy;
            enemyBullet.SetActive(false);
            enemyBulletPool.Add(enemyBullet);
        }
        // The first scan runs one second after Start and then every second; the string must match
        // the method name exactly.
        InvokeRepeating("CheckActivePool", 1f, 1f);
    }

    void CheckActivePool()
    {
        int playerActiveCount = 0;
        for (int i = 0; i < playerBulletPool.Count; i++)
        {
            if (playerBulletPool[i].activeSelf)
            {
                playerActiveCount++;
            }
        }
        currentlyActivePlayerPool = playerActiveCount;

        int enemyActiveCount = 0;
        for (int i = 0; i < enemyBulletPool.Count; i++)
        {
            if (enemyBulletPool[i].activeSelf)
            {
                enemyActiveCount++;
            }
        }
        currentlyActiveEnemyPool = enemyActiveCount;
    }

    // Update is called once per frame
    void Update()
    {

        // Example: 10 player bullets with 6 active and increaseStep 5 leave 4 free, below 5, so 5
        // more are made; with 15 in the list, 9 are free and growth stops.
        if (playerBulletPool.Count - currentlyActivePlayerPool < increaseStep)
        {
            IncreasePool(increaseStep, BulletType.Player);
        }

        if (enemyBulletPool.Count - currentlyActiveEnemyPool < increaseStep)
        {
            IncreasePool(increaseStep, BulletType.Enemy);
        }

    }

    public void IncreasePool(int amount, BulletType bulletType)
    {
        for (int i = 0; i < amount; i++)
        {
            switch (bulletType)
            {
                case BulletType.Player:
                    GameObject bullet = Instantiate(playerBulletObject);
                    bullet.SetActive(false);
                    playerBulletPool.Add(bullet);
                    break;
                case BulletType.Enemy:
                    GameObject enemyBullet = Instantiate(enemyBulletObject);
                    enemyBullet.SetActive(false);
                    enemyBullet.GetComponent<ProjectileController>().bulletType = BulletType.Enemy;
                    enemyBulletPool.Add(enemyBullet);
                    break;
            }
        }
    }

    public void AddActive(BulletType bulletType)
    {
        switch (bulletType)
        {
            case BulletType.Player:
                currentlyActivePlayerPool++;
                break;
            case BulletType.Enemy:
                currentlyActiveEnemyPool++;
                break;
        }
    }

    public void RemoveActive(BulletType bulletType)
    {
        switch (bulletType)
        {
            case BulletType.Player:
                currentlyActivePlayerPool--;
                break;
            case BulletType.Enemy:
                currentlyActiveEnemyPool--;
                break;
        }
    }

    public GameObject GetPooledObject(BulletType bulletType)
    {
        switch (bulletType)
        {
            case BulletType.Enemy:
                for (int i = 0; i < enemyBulletPool.Count; i++)
                {
                    // A destroyed entry compares as false in Unity, and the scan returns null at
                    // the first one, so callers must handle a null result.
                    if (!enemyBulletPool[i]) return null;
                    if (!enemyBulletPool[i].activeInHierarchy)
                    {
                        return enemyBulletPool[i];
                    }
                }
                // Grow the pool and return the newest object.
                IncreasePool(increaseStep, BulletType.Enemy);
                return enemyBulletPool[enemyBulletPool.Count - 1];
            case BulletType.Player:
                for (int i = 0; i < playerBulletPool.Count; i++)
                {
                    if (!playerBulletPool[i]) return null;
                    if (!playerBulletPool[i].activeInHierarchy)
                    {
                        return playerBulletPool[i];
                    }
                }
                // Grow the pool and return the newest object.
                IncreasePool(increaseStep, BulletType.Player);
                return playerBulletPool[playerBulletPool.Count - 1];
        }

        // Reached only for a BulletType value outside Player and Enemy, such as one produced by an
        // integer cast.
        return null;

    }
}
