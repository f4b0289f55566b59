using UnityEngine;

public class EnemyHoming : MonoBehaviour
{
    public float speed = 1;

    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        // Turns the local up axis toward the origin, the play area's centre.
        transform.rotation = Quaternion.LookRotation(transform.forward, -transform.position);

        //vettore contenente la direzione del player
        Vector3 direction = Vector3.zero - transform.position;

        //prendo il rigidbody
        rb = GetComponent<Rigidbody2D>();
        // Velocity is set only once here; spawning exactly at the origin gives zero velocity.
        rb.velocity = direction.normalized * speed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
