/*
 * Fires a three-bullet volley every fireDelay seconds: Update adds frame time to timer, calls Fire
 * once it reaches fireDelay, then sets the timer back to 0.
 */
using UnityEngine;

public class EnemySpreadShot : MonoBehaviour
{
    public GameObject enemyBullet;
    public GameObject enemyBulletTwo;
    public GameObject enemyBulletThree;
    public Transform enemyBulletSpawn;
    public Transform enemyBulletSpawnTwo;
    public Transform enemyBulletSpawnThree;
    public float fireDelay = 1.5f;

    private GameObject bulletInstance;
    private GameObject bulletInstanceTwo;
    private GameObject bulletInstanceThree;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= fireDelay)
        {
            Fire();
            timer = 0f;
        }
    }
    public void Fire()
    {
        // Each bullet keeps its own prefab's rotation instead of this ship's, so the angle of each
        // shot is set on the prefab, and the fields only keep the latest instances.
        bulletInstance = Instantiate(enemyBullet, enemyBulletSpawn.position, enemyBullet.transform.rotation);
        bulletInstanceTwo = Instantiate(enemyBulletTwo, enemyBulletSpawnTwo.position, enemyBulletTwo.transform.rotation);
        bulletInstanceThree = Instantiate(enemyBulletThree, enemyBulletSpawnThree.position, enemyBulletThree.transform.rotation);
    }
}
