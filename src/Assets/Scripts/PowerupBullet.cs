/*
 * Moves a special projectile along its local right axis and kills any tagged enemy it touches in
 * one hit, ignoring that enemy's health. It awards 10, 5 or 20 points through the player's UpScore
 * and then deactivates itself.
 */
using UnityEngine;

public class PowerupBullet : MonoBehaviour
{
    Rigidbody2D rb;
    PlayerController player;
    public float velocity = 10f;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Uses the right axis rather than up because Shoot sets each special bullet's right axis
        // to its spawn point's up direction.
        rb.linearVelocity = transform.right * velocity;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy1")
        {
            player.UpScore(10);
            Destroy(collision.gameObject);
            gameObject.SetActive(false);
        }

        if (collision.gameObject.tag == "Enemy2")
        {
            player.UpScore(5);
            Destroy(collision.gameObject);
            gameObject.SetActive(false);
        }
        if (collision.gameObject.tag == "Enemy3")
        {
            player.UpScore(20);
            Destroy(collision.gameObject);
            gameObject.SetActive(false);
        }
    }
}
