using UnityEngine;

public class EnemyBulletScript : MonoBehaviour
{

    GameObject player;
    Rigidbody2D rb;
    public float force;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");

        Vector3 direction = player.transform.position - transform.position;
        // Aimed once at spawn, so the bullet does not follow the player afterwards; its speed
        // equals force.
        rb.linearVelocity = new Vector2(direction.x, direction.y).normalized * force;
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
