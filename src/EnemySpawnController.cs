/*
 * Spawns a random enemy wave every spawnDelay seconds at fixed spawn transforms. Update counts
 * time and calls SpawnEnemy, which rolls a case and rolls again when a left-right ship is wanted
 * but one is already flagged alive. Each SpawnEnemy call ends with LRFinderTest, which clears that
 * flag once no left-right clone can be found by name.
 */
using System;
using UnityEngine;

public class EnemySpawnController : MonoBehaviour
{
    //Level one prefabs
    public GameObject enemyType1DownRight;
    public GameObject enemyType1LeftRight;
    public GameObject enemyType1DownLeft;
    public GameObject enemyKamikaze;
    public GameObject enemySpreadshotLR;

    //Spawn Locations
    public Transform enemySpawn1;
    public Transform enemySpawn2;
    public Transform enemySpawn3;
    public Transform enemySpawn4;
    public Transform enemySpawn5;
    public Transform enemySpawn6;
    public Transform enemySpawn7;

    //Variables for time and delay between spawns
    private float spawnTimer;
    public float spawnDelay;
    public bool leftRightShipAlive;

    // Start is called before the first frame update
    void Start()
    {
        spawnTimer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        spawnTimer += Time.deltaTime;
        if(spawnTimer >= spawnDelay)
        {
            SpawnEnemy();
            // The leftover time past spawnDelay is dropped here, so with a delay of 2 and a frame
            // that reaches 2.01 the next count starts again from 0.
            spawnTimer = 0f;
        }
    }
    private void SpawnEnemy() //This script will spawn all of the enemies in
    {
        // The int version of Range leaves out its max, so this gives 1 to 5, one for each case
        // below.
        int generatedNum = UnityEngine.Random.Range(1, 6);
        if (generatedNum == 1)
        {
            Instantiate(enemyType1DownRight, enemySpawn1);
        }
        if(generatedNum == 2)
        {
            Instantiate(enemyType1DownLeft, enemySpawn3);
        }
        if(generatedNum == 3)
        {
            if (!leftRightShipAlive)
            {
                Instantiate(enemyType1LeftRight, enemySpawn4);
                leftRightShipAlive = true;
            }
            else {
                // Rolls again while a left-right ship is flagged, and LRFinderTest then runs once
                // for every nested call as well.
                SpawnEnemy();
            }
        }
        if(generatedNum == 4)
        {
            Instantiate(enemyKamikaze, enemySpawn6);
            Instantiate(enemyKamikaze, enemySpawn7);
            Instantiate(enemyKamikaze, enemySpawn2);
        }
        if(generatedNum == 5)
        {
            if (!leftRightShipAlive)
            {
                Instantiate(enemySpreadshotLR, enemySpawn4);
                leftRightShipAlive = true;
            }
            else
            {
                SpawnEnemy();
            }
        }
        LRFinderTest();
    }
    private void LRFinderTest()
    {
        if (GameObject.Find("EnemyShip1LR(Clone)") == null && GameObject.Find("EnemySpreadshotLR(Clone)") == null)
        {
            leftRightShipAlive = false;
        }
        
    }
}
