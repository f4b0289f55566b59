/*
 * Pickup pushed once toward the world origin that expires after TimeAlive seconds; when hit it
 * credits Score and tells the earth manager which SpecialType is ready.
 */
using UnityEngine;

public enum SpecialType
{
    Shield,
    Weapon
}

public class Special : MonoBehaviour, IHitable
{
    public SpecialType SpecialPickup;
    public GameObject PickupEffect;
    public int Score;
    public float TimeAlive;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, TimeAlive);

        var directionVector = Vector3.zero - transform.position;
        var distance = directionVector.magnitude;
        var normalizedDirection = directionVector / distance;
        // A single push of magnitude 10; after this the body moves under physics alone.
        this.GetComponent<Rigidbody2D>().AddForce(normalizedDirection * 10);
    }

    public void Hit(int damage)
    {
        Destroy(this.gameObject);
        ScoreManager.Instance.ExtraPickedUp(Score);
        EarthManager.Instance.SpecialWeaponReady(SpecialPickup);
    }
}
