/*
 * Moves a player projectile straight along its local up axis and resolves hits on tagged enemies.
 * Start caches the player and the body and schedules self-destruction, FixedUpdate re-applies the
 * velocity each physics step, and the trigger handler damages enemies, awards points through the
 * player's UpScore and deactivates the projectile after any enemy hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    //variables
    [SerializeField]
    [Range(1f, 10f)]
    private float _speed = 10f;

    [SerializeField]
    [Range(1f, 10f)]
    private float _lifeTime = 3f;

    PlayerController player;

    Rigidbody2D _rb;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        _rb = GetComponent<Rigidbody2D>();
        // Destroy with a delay removes the projectile after _lifeTime seconds even if it never
        // hits anything.
        Destroy(gameObject, _lifeTime);
    }

    private void FixedUpdate()
    {
        _rb.linearVelocity = transform.up * _speed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.gameObject.tag == "Enemy1")
        {
            if (collision.gameObject.GetComponent<Health>().CurrentHealth > 0)
            {
                collision.gameObject.GetComponent<Health>().Damage(1);
            }
            
            // Checked after the damage step, so a 1-health enemy dies on this same hit: its health
            // drops from 1 to 0, then it awards 10 points and is destroyed.
            if (collision.gameObject.GetComponent<Health>().CurrentHealth == 0)
            {
                player.UpScore(10);
                Destroy(collision.gameObject);
            }
            gameObject.SetActive(false);
        }

        // Enemies with this tag have no health check and are destroyed by the first hit.
        if (collision.gameObject.tag == "Enemy2")
        {
            player.UpScore(5);
            Destroy(collision.gameObject);
            gameObject.SetActive(false);
        }

        if (collision.gameObject.tag == "Enemy3")
        {
            if (collision.gameObject.GetComponent<Health>().CurrentHealth > 0)
            {
                collision.gameObject.GetComponent<Health>().Damage(1);
            }
            
            if (collision.gameObject.GetComponent<Health>().CurrentHealth == 0)
            {
                player.UpScore(20);
                Destroy(collision.gameObject);
            }
            gameObject.SetActive(false);

        }

    }

}
