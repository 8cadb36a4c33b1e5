using UnityEngine;

/// <summary>
/// Moves the ship back and forth between PointA and PointB, and drops a random powerup and adds
/// score when it is hit.
/// </summary>
public class LeftRightMovement : MonoBehaviour
{
    //This script will move a left and right moving ship left and right across the predetermined points
    [SerializeField] private Transform pointA;
    [SerializeField] private Transform pointB;
    [SerializeField] private float moveSpeed;

    private bool changeDirection;
    private bool shot; // set by the first hit, as Destroy waits for the end of the frame
    private Rigidbody2D enemy;
    public GameObject dronePowerup;
    public GameObject healthPowerup;
    public GameObject spreadshotPowerup;

    // Start is called before the first frame update
    void Start()
    {
        changeDirection = false;
        enemy = GetComponent<Rigidbody2D>();
        // Scene objects named PointA and PointB replace the serialized values. If either is
        // missing, reading .transform on null throws.
        pointA = GameObject.Find("PointA").transform;
        pointB = GameObject.Find("PointB").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Turns left at or past B and right at or past A, so B must lie to the right of A.
        if(transform.position.x >= pointB.position.x)
        {
            changeDirection = true;
        }
        if(transform.position.x <= pointA.position.x)
        {
            changeDirection = false;
        }
        if (changeDirection)
        {
            enemy.velocity = Vector2.left * moveSpeed;
        }
        else
        {
            enemy.velocity = Vector2.right * moveSpeed;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only layer 6 destroys this ship, on its first hit. Other layers are ignored.
        if(collision.gameObject.layer == 6 && !shot)
        {
            shot = true;
            DropPowerup();
        }
    }
    private void DropPowerup() //This method is the same in all of the enemy ships
    {
        // One chance in four of a drop (0 to 3, only 3 drops). Then 1 to 4 picks one of four
        // branches with equal odds.
        int rnd = UnityEngine.Random.Range(0, 4);
        if (rnd == 3)
        {
            rnd = UnityEngine.Random.Range(1, 5);
            if (rnd == 1)
            {
                print("Dropped shield");
                Destroy(gameObject);
            }
            else if (rnd == 2)
            {
                print("Dropped spreadshot");
                Instantiate(spreadshotPowerup, transform.position, transform.rotation);
                Destroy(gameObject);
            }
            else if (rnd == 3)//Dropping drone powerup
            {
                print("Dropped drones");
                Instantiate(dronePowerup, transform.position, transform.rotation);
                Destroy(gameObject);
            }
            else // In any other senario, the final else statement is just dropping the healthpowerup anyway
            {
                print("Dropped healthup");
                Instantiate(healthPowerup, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
        else
        {
            print("No powerup");
            Destroy(gameObject);
        }
        // Still runs after Destroy, because Destroy takes effect at the end of the frame. This
        // ship is worth 50.
        UserInterfaceController.score += 50;
    }
}
