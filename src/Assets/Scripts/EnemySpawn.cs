/*
 * Every three seconds spawns a random batch of enemies, with a random prefab and a random spawn
 * point chosen independently for each one, so one point can receive several enemies.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject[] enemyPrefabs;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        timer += Time.deltaTime;

        if (timer > 3)
        {
            timer = 0;
            Spawn();
        }

        
    }
    
       

    void Spawn()
    {
        // The integer overload of Random.Range excludes its upper bound, so each batch has 1 to 4
        // enemies.
        int spawnCount = Random.Range(1, 5);

        for (int i = 0; i < spawnCount; i++)
        {
            int enemyIndex = Random.Range(0, enemyPrefabs.Length);
            int spawnIndex = Random.Range(0, spawnPoints.Length);
            Instantiate(enemyPrefabs[enemyIndex], spawnPoints[spawnIndex].position, transform.rotation);

            

        }

    }
}
