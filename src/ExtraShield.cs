/*
 * Pickup pushed once toward the world origin that expires after TimeAlive seconds; when hit it
 * credits Score and adds ExtraShieldAmount of shield to the earth.
 */
using UnityEngine;

public class ExtraShield : MonoBehaviour, IHitable
{
    public int Score;
    public GameObject PickupEffect;
    public float ExtraShieldAmount = 1f;
    public float TimeAlive = 3f;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, TimeAlive);

        var directionVector = Vector3.zero - transform.position;
        var distance = directionVector.magnitude;
        var normalizedDirection = directionVector / distance;
        this.GetComponent<Rigidbody2D>().AddForce(normalizedDirection * 10);
    }

    public void Hit(int damage)
    {
        // Destroy only takes effect after the current frame, so the two calls below still run.
        Destroy(this.gameObject);
        ScoreManager.Instance.ExtraPickedUp(Score);
        EarthManager.Instance.AddShield(ExtraShieldAmount);
    }
}
