/*
 * Chases the object tagged Player. Update turns the body to face the player and stores a unit
 * direction, and FixedUpdate moves the body along that direction at moveSpeed units per second.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private Transform Player;

    [SerializeField]
    private float moveSpeed = 5f;

    private Rigidbody2D rb;
    private Vector2 movement;


    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player").transform;

        rb = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = Player.position - transform.position;
        // Atan2 measures the angle from the x axis, so this rotation points the body's local right
        // side at the player.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        rb.rotation = angle;
        direction.Normalize();
        movement = direction;

    }

    private void FixedUpdate()
    {
        moveEnemy(movement);
    }

    void moveEnemy(Vector2 direction)
    {
        rb.MovePosition((Vector2)transform.position + (direction * moveSpeed * Time.deltaTime));

    }
}
