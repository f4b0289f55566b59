/*
 * Holds one wave's settings: a number that LevelManager passes on as the music stage, the delay
 * before the next wave, the final-wave flag and one Spawn per screen edge.
 */
using UnityEngine;

public class Wave
{

    public Wave(int WaveNr)
    {

        this.WaveNr = WaveNr;
    }


    public float TimeTillNextWave { get; set; }
    public bool IsFinalWave { get; set; }
    public int WaveNr { get; set; }
    public Spawn SpawnZoneTop { get; set; }
    public Spawn SpawnZoneRight { get; set; }
    public Spawn SpawnZoneBottom { get; set; }
    public Spawn SpawnZoneLeft { get; set; }

}
