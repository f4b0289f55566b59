/*
 * Supplies a fixed sequence of enemy waves as static data. The list is built on first request, and
 * GetNextWave returns the entry at _currentWave and then advances that index. Each wave holds a
 * wave number, a delay before the next wave, a final-wave flag and, for each screen edge, counts
 * of weak, medium and strong enemies. LevelManager resets the index to 0 when it starts, while the
 * built list stays in place for later runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level
{
    /// <summary>
    /// Index of the next wave to hand out; GetNextWave reads it, then increments.
    /// </summary>
    public static int _currentWave;

    private static List<Wave> _allWaves;


    public static Wave GetNextWave()
    {
        if(_allWaves == null)
        {
            SetupWaves();
        }
        // The post-increment returns the current entry before advancing. A request past the last
        // of the nine entries throws ArgumentOutOfRangeException, so callers stop at the wave
        // marked final.
        return _allWaves[_currentWave++];
    }

    private static void SetupWaves()
    {
        // Waves are kept in play order; Level4 is not added, so index 3 holds Level5 and Level10
        // sits at index 8.
        _allWaves = new List<Wave>();
        _allWaves.Add(Level1());
        _allWaves.Add(Level2());
        _allWaves.Add(Level3());
        _allWaves.Add(Level5());
        _allWaves.Add(Level6());
        _allWaves.Add(Level7());
        _allWaves.Add(Level8());
        _allWaves.Add(Level9());
        _allWaves.Add(Level10());
    }


    private static Wave Level1()
    {
        // Spawn arguments are weak, medium and strong counts; this first wave is 5 weak enemies (3
        // top, 2 right) with 5 seconds until the next wave.
        return new Wave(1)
        {
            IsFinalWave = false,
            TimeTillNextWave = 5,
            SpawnZoneTop = new Spawn(3, 0, 0),
            SpawnZoneRight = new Spawn(2, 0, 0),
            SpawnZoneBottom = new Spawn(0, 0, 0),
            SpawnZoneLeft = new Spawn(0, 0, 0)

        };
    }
    private static Wave Level2()
    {
        return new Wave(1)
        {
            IsFinalWave = false,
            TimeTillNextWave = 5,
            SpawnZoneTop = new Spawn(0, 0, 0),
            SpawnZoneRight = new Spawn(0, 0, 0),
            SpawnZoneBottom = new Spawn(3, 0, 0),
            SpawnZoneLeft = new Spawn(2, 0, 0)

        };
    }
    private static Wave Level3()
    {
        // The two opening patterns combined: 10 weak enemies from all four edges, followed by a
        // 10-second gap.
        return new Wave(1)
        {
            IsFinalWave = false,
            TimeTillNextWave = 10,
            SpawnZoneTop = new Spawn(3, 0, 0),
            SpawnZoneRight = new Spawn(2, 0, 0),
            SpawnZoneBottom = new Spawn(3, 0, 0),
            SpawnZoneLeft = new Spawn(2, 0, 0)

        };
    }
    private static Wave Level4()
    {
        return new Wave(2)
        {
            IsFinalWave = false,
            TimeTillNextWave = 8,
            SpawnZoneTop = new Spawn(3, 0, 0),
            SpawnZoneRight = new Spawn(0, 1, 0),
            SpawnZoneBottom = new Spawn(0, 1, 0),
            SpawnZoneLeft = new Spawn(0, 0, 0)

        };
    }
    private static Wave Level5()
    {
        // Wave number 2 makes LevelManager call SetStage(2), which brings Layer2 up; medium
        // enemies first appear here.
        return new Wave(2)
        {
            IsFinalWave = false,
            TimeTillNextWave = 8,
            SpawnZoneTop = new Spawn(0, 2, 0),
            SpawnZoneRight = new Spawn(2, 0, 0),
            SpawnZoneBottom = new Spawn(3, 0, 0),
            SpawnZoneLeft = new Spawn(0, 2, 0)

        };
    }
    private static Wave Level6()
    {
        return new Wave(2)
        {
            IsFinalWave = false,
            TimeTillNextWave = 15,
            SpawnZoneTop = new Spawn(0, 4, 0),
            SpawnZoneRight = new Spawn(4, 0, 0),
            SpawnZoneBottom = new Spawn(0, 3, 0),
            SpawnZoneLeft = new Spawn(4, 0, 0)

        };
    }
    private static Wave Level7()
    {
        // Wave number 3 brings Layer3 up, and the first strong enemy enters from the right.
        return new Wave(3)
        {
            IsFinalWave = false,
            TimeTillNextWave = 10,
            SpawnZoneTop = new Spawn(3, 3, 0),
            SpawnZoneRight = new Spawn(0, 0, 1),
            SpawnZoneBottom = new Spawn(3, 3, 0),
            SpawnZoneLeft = new Spawn(6, 0, 0)

        };
    }
    private static Wave Level8()
    {
        return new Wave(3)
        {
            IsFinalWave = false,
            TimeTillNextWave = 10,
            SpawnZoneTop = new Spawn(3, 4, 0),
            SpawnZoneRight = new Spawn(2, 4, 2),
            SpawnZoneBottom = new Spawn(3, 6, 1),
            SpawnZoneLeft = new Spawn(2, 4, 0)

        };
    }
    private static Wave Level9()
    {
        // The largest wave: 36 enemies in all, with one strong enemy per edge and the longest gap
        // of 18 seconds.
        return new Wave(3)
        {
            IsFinalWave = false,
            TimeTillNextWave = 18,
            SpawnZoneTop = new Spawn(3, 6, 1),
            SpawnZoneRight = new Spawn(2, 4, 1),
            SpawnZoneBottom = new Spawn(3, 6, 1),
            SpawnZoneLeft = new Spawn(2, 6, 1)

        };
    }
    private static Wave Level10()
    {
        // IsFinalWave makes LevelManager spawn the boss and remove itself when this wave arrives;
        // the negative delay would also stop its Update from asking for another wave.
        return new Wave(3)
        {
            IsFinalWave = true,
            TimeTillNextWave = -1,
            SpawnZoneTop = new Spawn(3, 6, 0),
            SpawnZoneRight = new Spawn(2, 4, 0),
            SpawnZoneBottom = new Spawn(3, 6, 0),
            SpawnZoneLeft = new Spawn(2, 6, 0)

        };
    }
}
