/*
 * Singleton that creates one of four enemy prefabs at a given world position with no rotation;
 * each Spawn method is a single Instantiate call, reached by other scripts through Instance.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject SmallEnemy;
    public GameObject MiddleEnemy;
    public GameObject StrongEnemy;
    public GameObject Boss;

    // Singleton
    public static SpawnManager Instance { get; private set; }

    private void Awake()
    {
        // if another instance already exists, remove this one
        if (Instance != null && Instance != this)
        {
            // The first instance to wake keeps Instance; a later one removes its whole GameObject,
            // not just this component.
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
    }

    public void SpawnSmall(Vector3 position)
    {
        Instantiate(SmallEnemy, position, Quaternion.identity);
    }

    public void SpawnMedium(Vector3 position)
    {
        Instantiate(MiddleEnemy, position, Quaternion.identity);
    }

    public void SpawnLarge(Vector3 position)
    {
        Instantiate(StrongEnemy, position, Quaternion.identity);
    }

    public void SpawnBoss(Vector3 position)
    {
        Instantiate(Boss, position, Quaternion.identity);
    }
}
