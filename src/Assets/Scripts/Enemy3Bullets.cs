/*
 * Each time the accumulated time passes three seconds, spawns one bullet at every transform in
 * bulletPos, with the bullet's right axis set to that point's up direction.
 */
using UnityEngine;

public class Enemy3Bullets : MonoBehaviour
{
    public GameObject bullet;
    public Transform[] bulletPos;

    private float timer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > 3)
        {
            timer = 0;
            Shoot();
        }
    }

    void Shoot()
    {

            foreach (Transform t in bulletPos)
            {
                Instantiate(bullet, t.position, Quaternion.identity).transform.right = t.up.normalized;

            }
        
        
    }
}
