/*
 * Drives the player ship. Input callbacks set the movement and firing state, Update aims the ship
 * at the mouse and repeats shots while firing, and FixedUpdate applies the movement. It also keeps
 * the score and a power-up meter: UpScore, which projectiles call, adds to both, and once the
 * meter reaches 100 points the next shot fires a spread of special bullets and empties it. Death
 * shows the final panel, writes the score and freezes time.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    
    //Variables
    [SerializeField]
    private float _moveSpeed = 2f;

    [SerializeField]
    //firerate
    [Range(0f, 1f)]
    private float _fireRate = 0.5f;

    [SerializeField]
    GameObject _bulletPrefab;

    [SerializeField]
    Transform _firingPoint;

    Rigidbody2D _rb;

    Vector2 mousePos;

    Vector2 _moveDirection;

    bool isFiring;

    TMP_Text score;
    public TMP_Text finalScore;

    int scoreInt;
    int powerupInt;

    public float scorePercent;

    public GameObject final;

    Health health;

    float timer;

    public Transform[] bulletPos;

    [SerializeField]
    GameObject _specialBulletPrefab;
    // Start is called before the first frame update
    void Start()
    {
        scorePercent = 0;
        health = GetComponent<Health>();
        score = GameObject.FindGameObjectWithTag("Score").GetComponent<TMP_Text>();
        scoreInt = 0;
        score.text = scoreInt.ToString();
        _rb = GetComponent<Rigidbody2D>();
        isFiring = false;
        // Time.timeScale is global and persists across scene loads, so this undoes the 0 that
        // Death set.
        Time.timeScale = 1;
        Cursor.visible = false;
    }

    public void OnMove(InputValue inputValue)
    {
        _moveDirection = inputValue.Get<Vector2>();
    }

    public void OnAttack(InputValue inputValue)
    {
        // A press fires at once, and Update then repeats shots every 0.2 seconds until release.
        // The timer is not reset, so time left over from one hold carries into the next.
        if (inputValue.isPressed)
        {
            Shoot();
            isFiring = true;
        }

        if (!inputValue.isPressed)
        {
            isFiring = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Subtracting 90 degrees turns the local up axis, along which Bullet travels, toward the
        // cursor.
        float angle = Mathf.Atan2(mousePos.y - transform.position.y, mousePos.x - transform.position.x) * Mathf.Rad2Deg - 90f;
        transform.localRotation = Quaternion.Euler(0, 0, angle);

        if (isFiring)
        {
            timer += Time.deltaTime;

            if (timer > 0.2)
            {
                timer = 0;
                Shoot();
            }
        }
    }
   

    // fixed update for physics based calcs
    private void FixedUpdate()
    {
        // Normalizing keeps diagonal speed equal to _moveSpeed.
        _rb.linearVelocity = _moveDirection.normalized * _moveSpeed;
    }

    void Shoot()
    {
        // scorePercent is powerupInt / 100, so this branch opens after 100 power-up points, for
        // example ten 10-point kills.
        if(scorePercent >= 1)
        {
            foreach (Transform t in bulletPos)
            {
                Instantiate(_specialBulletPrefab, t.position, Quaternion.identity).transform.right = t.up.normalized;
            }

            powerupInt = 0;
            scorePercent = 0;
            


        }
        else
        {
            Instantiate(_bulletPrefab, _firingPoint.position, _firingPoint.rotation);
        }
       
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        
        // Only objects on layer 6 cost health here.
        if (collision.gameObject.layer == 6)
        {
            

            if (health.CurrentHealth > 0)
            {
                health.Damage(1);
            }


        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 6)
        {
            

            if (health.CurrentHealth > 0)
            {
                health.Damage(1);
                // The trigger object is deactivated only when it actually dealt damage.
                collision.gameObject.SetActive(false);
            }
        }
    }

    public void UpScore(int amount)
    {
        scoreInt += amount;
        powerupInt += amount;
        score.text = scoreInt.ToString();

        // Dividing by 100f keeps the fraction: a powerupInt of 45 gives 0.45, which PowerupBar
        // uses as its fill amount.
        scorePercent = powerupInt/100f;
    }

    public void Death()
    {
        final.SetActive(true);
        finalScore.text = scoreInt.ToString();
        Time.timeScale = 0;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
