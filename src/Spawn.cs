/*
 * Holds how many weak, medium and strong enemies one screen edge spawns in a wave; LevelManager
 * loops over each count.
 */
using UnityEngine;

public class Spawn
{

    public int WeakEnemy { get; set; }
    public int MediumEnemy { get; set; }
    public int StrongEnemy { get; set; }



    public Spawn(int weak, int medium, int strong)
    {
        WeakEnemy = weak;
        MediumEnemy = medium;
        StrongEnemy = strong;
    }
}
