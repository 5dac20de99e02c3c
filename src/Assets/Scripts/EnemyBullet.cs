using UnityEngine;

public class EnemyBullet : MonoBehaviour
{

    public GameObject bullet;
    public Transform bulletPos;

    float timer;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // Fires every 2 seconds; resetting to zero discards any time past 2.
        if (timer > 2)
        {
            timer = 0;
            Shoot();
        }
    }


    void Shoot()
    {
        Instantiate(bullet, bulletPos.position, Quaternion.identity);    
        
    }

}
