using UnityEngine;

/// <summary>
/// Player ship. Arrow keys move it inside fixed bounds and Space fires. It has three health shown
/// by hearts and one timed powerup at a time.
/// </summary>
public class PlayerShipController : MonoBehaviour
{
    public float moveSpeed; //declaring wether or not they can move again
    public bool isAlive;

    [SerializeField] private GameObject bullet;
    [SerializeField] private Transform bulletSpawnPoint;
    [SerializeField] private Transform spreadshotSpawnOne;
    [SerializeField] private Transform spreadshotSpawnTwo;
    [SerializeField] private GameObject spreadshotBulletOne;
    [SerializeField] private GameObject spreadshotBulletTwo;
    //---------------------------------------//
    Rigidbody2D player; //rigidbody is required as this is a physics game
    GameObject bulletInst; //this is the instance from when the player shoots

    public int health;
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;

    public GameObject drone1;
    public GameObject drone2;
    public Transform drone1Spawn;
    public Transform drone2Spawn;

    private float powerupTimer;
    private int powerupID;
    private bool powerupActive;
    public float powerupDuration;

    public GameObject gameOver;

    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Rigidbody2D>();
        // Health always starts at 3, overriding any value set in the inspector.
        health = 3;
        powerupActive = false;
        // The drones and the game-over panel exist in the scene beforehand and are only toggled,
        // never instantiated.
        drone1.SetActive(false);
        drone2.SetActive(false);
        gameOver.SetActive(false);
        isAlive = true;

    }

    // Update is called once per frame
    void Update()
    {
        // Bounds are checked before moving, so a single frame can carry the ship slightly past ±10
        // or ±4.3.
        if (Input.GetKey(KeyCode.RightArrow) && (transform.position.x < 10f) && isAlive) //wanting to use ASD as well as if the players actually alive
        {
            //use player.velocity to use the rigidbody to move around the game
            //To make this easier to read, I used transform.Translate instead
            transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.LeftArrow) && (transform.position.x > -10f) && isAlive)
        {
            transform.Translate(Vector2.left * moveSpeed * Time.deltaTime);
            //This boundary can easily be changed
        }
        if (Input.GetKey(KeyCode.UpArrow) && (transform.position.y < 4.3f) && isAlive)
        {
            transform.Translate(Vector2.up * moveSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.DownArrow) && (transform.position.y > -4.3f) && isAlive)
        {
            transform.Translate(Vector2.down * moveSpeed * Time.deltaTime);
        }
        if(Input.GetKeyDown(KeyCode.Space)) //this just shoots the bullets out
        {
            // The normal bullet is always fired. With powerupID 2, two spreadshot bullets are
            // added, making three per press.
            bulletInst = Instantiate(bullet, bulletSpawnPoint.position, transform.rotation);
            if (powerupID == 2) //this checks wether or not they have the spreadshot powerup, and will shoot the spreadshot bullets
            {
                Instantiate(spreadshotBulletOne, spreadshotSpawnOne.position, spreadshotBulletOne.transform.rotation);
                Instantiate(spreadshotBulletTwo, spreadshotSpawnTwo.position, spreadshotBulletTwo.transform.rotation);
            }
        }
        // Hearts are redrawn from health every frame, so a health change anywhere shows on the
        // next frame.
        if(health == 3)
        {
            heart1.SetActive(true);
            heart2.SetActive(true);
            heart3.SetActive(true);
        }
        if(health == 2)
        {
            heart1.SetActive(true);
            heart2.SetActive(true);
            heart3.SetActive(false);
        }
        if (health == 1)
        {
            heart1.SetActive(true);
            heart2.SetActive(false);
            heart3.SetActive(false);
        }
        // Hearts 2 and 3 were already hidden when health was 1, so only heart 1 needs turning off
        // here.
        if (health <= 0)
        {
            heart1.SetActive(false);
            GameOver();
        }
        if (powerupActive) //who needs a FSM??
        {
            powerupTimer += Time.deltaTime;
            // While the drone powerup lasts, the drones are enabled and moved onto their spawn
            // points every frame.
            if (powerupID == 1) //If the player has the drone powerup
            {
                drone1.SetActive(true);
                drone2.SetActive(true);
                drone1.transform.position = drone1Spawn.transform.position;
                drone2.transform.position = drone2Spawn.transform.position;
            }
            // Any powerup ends after powerupDuration seconds. powerupID 0 means none, which also
            // stops the spreadshot.
            if (powerupTimer >= powerupDuration)
            {
                powerupActive = false;
                powerupID = 0;
                drone1.SetActive(false);
                drone2.SetActive(false);
                powerupTimer = 0;
                powerupActive = false;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) //if it hits something, lose health or pick up the powerup
    {
        // Touching an enemy or an enemy bullet costs one health and removes that object.
        if(collision.gameObject.tag == "Enemy Bullet" || collision.gameObject.tag == "Enemy")
        {
            health -= 1;
            Destroy(collision.gameObject);
        }
        // Drone and spreadshot pickups are ignored while another powerup is running, and they stay
        // in the scene.
        if(collision.gameObject.tag == "PowerUpDrones" && powerupActive == false)
        {
            powerupActive = true;
            powerupID = 1;
            Destroy(collision.gameObject);
        }
        // Health is capped at 3. At full health the pickup is left in place.
        if (collision.gameObject.tag == "PowerUpHealth" && health < 3) //this isn't needed as they're just going to be self destructing if they have trigger health anyway
        {
            health += 1;
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.tag == "PowerUpSpreadshot" && powerupActive == false)
        {
            powerupActive = true; //not needed but still should leave it
            powerupID = 2;
            Destroy(collision.gameObject);
        }
    }
    public void GameOver() //This is the end screen which appears when the player dies
    {
        isAlive = false;
        // The panel is enabled just before the ship is destroyed, so it must not be a child of
        // this ship.
        gameOver.SetActive(true);
        Destroy(gameObject);
    }     
}
