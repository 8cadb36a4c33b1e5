using UnityEngine;

public class TempEnemyMovement : MonoBehaviour
{
    /// <summary>
    /// Read in Start; Update sets its velocity from moveSpeed and changeDirection.
    /// </summary>
    private Rigidbody2D enemy;
    public float moveSpeed; // enemy move speed
    /// <summary>
    /// Set true on hitting leftWall and false on rightWall; a hit on any other object leaves it
    /// unchanged.
    /// </summary>
    public bool changeDirection;

    public GameObject enemyBullet;
    public Transform enemyBulletSpawn;
    private GameObject bulletInstance;
    private float timer;

    // Starts
    void Start()
    {
        // get the component 
        enemy = gameObject.GetComponent<Rigidbody2D>();
        // Counts seconds since the last shot, so the first shot comes 1.5 seconds after Start.
        timer = 0f;

        // default changeDirection to false 
        changeDirection = false;

    }

   

    // update is called once per frame
    void Update()
    {
        // move right after hitting leftWall, left after rightWall and at the start
        if (changeDirection)
        {
            enemy.velocity = Vector2.right * moveSpeed;
        }
        else
        {
            enemy.velocity = Vector2.left * moveSpeed;
        }

        // fire a bullet every 1.5 seconds
        timer += Time.deltaTime;
        if (timer >= 1.5)
        {
            Fire();
            // Resetting to zero drops the overshoot, so the real gap is slightly over 1.5 seconds.
            timer = 0f;
        }
    }

    // handles all collision checks
    private void OnCollisionEnter2D(Collision2D collision) {

        // if collided with left wall, change direction
        if(collision.gameObject.name == "leftWall") {

            // change the direction
            changeDirection = true;

        }

        // if collided with the rightWall, change direction 
        if (collision.gameObject.name == "rightWall") {

            // change the direction
            changeDirection = false;
        }

       

    }

    // spawns an enemy bullet at the spawn point
    public void Fire()
    {
        bulletInstance = Instantiate(enemyBullet, enemyBulletSpawn.position, transform.rotation);
    }
}
