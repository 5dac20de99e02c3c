using UnityEngine;

public class Bullet3 : MonoBehaviour
{
    Rigidbody2D rb;
    public float velocity = 10f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local right, which Enemy3Bullets sets when it spawns the bullet.
        rb.linearVelocity = transform.right * velocity;
    }
}
