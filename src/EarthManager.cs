/*
 * Holds the player's lives and shield seconds in a single copy reached through Instance, and a
 * second copy destroys its own GameObject in Awake. Shield seconds rise through AddShield and fall
 * through DepleteShield without bounds. Hit subtracts damage. Once Lives reaches zero or below, it
 * spawns the earthGoesPoof effect at this position, destroys this object and asks ScoreManager for
 * the game-over screen.
 */
using UnityEngine;

public class EarthManager : MonoBehaviour, IHitable
{
    public SpecialType SpecialWeapon;
    public static EarthManager Instance { get; private set; }
    public long Lives = 767;
    public float ShieldCapacity = 10;
    public GameObject earthGoesPoof;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void AddShield(float seconds)
    {
        ShieldCapacity += seconds;
    }

    public void DepleteShield(float seconds)
    {
        ShieldCapacity -= seconds;
        Debug.Log("Shield seconds left: " + ShieldCapacity);
    }

    public void SpecialWeaponReady(SpecialType specialType)
    {
        this.SpecialWeapon = specialType;
    }

    //IHitable
    public void Hit(int damage)
    {
        Lives -= damage;
        if (Lives <= 0)
        {
            GameObject earthDissolving = Instantiate(earthGoesPoof);
            earthDissolving.transform.position = transform.position;
            earthDissolving.transform.rotation = Quaternion.Euler(0, 90, 0);
            Destroy(gameObject);
            ScoreManager.Instance.ShowGameOverScreen();
            

        }
    }
}
