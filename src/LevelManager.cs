/*
 * Runs the wave timeline. Start resets Level's index and spawns the first wave. Update then counts
 * seconds until the current wave's delay has passed, spawns the next wave across the four
 * SpawnZone areas and passes its wave number to AudioManager. A final wave also spawns the boss at
 * a random top-zone point, switches the music to stage 4 and removes this component, so no more
 * waves follow.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public SpawnZone SpawnZoneTop;
    public SpawnZone SpawnZoneRight;
    public SpawnZone SpawnZoneBottom;
    public SpawnZone SpawnZoneLeft;
    
    private Wave _currentWave;
    private float _timeSinceLastWave;


    // Start is called before the first frame update
    void Start()
    {
        Level._currentWave = 0;
        _currentWave = Level.GetNextWave();
        ManageSpawn();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (_currentWave.TimeTillNextWave < 0)
            return;

        // The comparison is strictly greater, and the timer grows only on frames that do not
        // switch waves, so with a 5-second delay the switch comes on the first frame after more
        // than 5 seconds have built up.
        if (_timeSinceLastWave > _currentWave.TimeTillNextWave)
        {
            _currentWave = Level.GetNextWave();
            ManageSpawn();
            _timeSinceLastWave = 0;
            AudioManager.Instance.SetStage(_currentWave.WaveNr);
            if (_currentWave.IsFinalWave)
            {
                SpawnManager.Instance.SpawnBoss(SpawnZoneTop.GetRandomCoordinate());
                AudioManager.Instance.SetStage(4);
                // Destroy(this) removes only this component; its GameObject stays.
                Destroy(this);
            }
        }
        else
        {

            _timeSinceLastWave += Time.deltaTime;
        }

    }

    void ManageSpawn()
    {
        SpawnEnemies(_currentWave.SpawnZoneTop, SpawnZoneTop);
        SpawnEnemies(_currentWave.SpawnZoneBottom, SpawnZoneBottom);
        SpawnEnemies(_currentWave.SpawnZoneLeft, SpawnZoneLeft);
        SpawnEnemies(_currentWave.SpawnZoneRight, SpawnZoneRight);

    }

    /// <summary>
    /// Each enemy gets its own random point in the zone, and a count of 0 spawns none of that kind.
    /// </summary>
    void SpawnEnemies(Spawn spawn, SpawnZone spawnZone)
    {

        for (int i = 0; i < spawn.WeakEnemy; i++)
        {
            SpawnManager.Instance.SpawnSmall(spawnZone.GetRandomCoordinate());
        }
        for (int i = 0; i < spawn.MediumEnemy; i++)
        {
            SpawnManager.Instance.SpawnMedium(spawnZone.GetRandomCoordinate());
        }
        for (int i = 0; i < spawn.StrongEnemy; i++)
        {
            SpawnManager.Instance.SpawnLarge(spawnZone.GetRandomCoordinate());
        }
    }
}
