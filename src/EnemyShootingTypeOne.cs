using UnityEngine;

public class EnemyShootingTypeOne : MonoBehaviour
{
    public GameObject enemyBullet;
    public Transform enemyBulletSpawn;
    public float fireDelay = 1.5f;

    private GameObject bulletInstance;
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
        // Fires at most once per frame. The timer is reset to zero, so any time past fireDelay is
        // dropped.
        if(timer >= fireDelay)
        {
            Fire();
            timer = 0f;
        }
    }
    public void Fire()
    {
        // Uses the shooter's rotation, unlike the spread shot, which uses each prefab's own.
        bulletInstance = Instantiate(enemyBullet, enemyBulletSpawn.position, transform.rotation);
    }
}
