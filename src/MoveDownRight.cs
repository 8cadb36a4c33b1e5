using UnityEngine;

public class MoveDownRight : MonoBehaviour
{
    private Rigidbody2D enemy;
    private bool shot; // set by the first hit, as Destroy waits for the end of the frame
    public float moveSpeed;
    public float downAngle;
    public float rightAngle;
    public GameObject dronePowerup;
    public GameObject healthPowerup;
    public GameObject spreadshotPowerup;
    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //When the prefab spawns in, it will use this script to direct the movement of the enemy ship
        enemy.velocity = new Vector2(rightAngle, -downAngle) * moveSpeed; //Simple and straightforward downwards direction
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Layer 9 removes the ship with no score and no drop.
        if(collision.gameObject.layer == 9)
        {
            Destroy(gameObject);
        }
        // Checked separately from layer 9. The first layer 6 hit goes through DropPowerup, which
        // adds the score.
        if(collision.gameObject.layer == 6 && !shot)
        {
            shot = true;
            DropPowerup();
        }
    }
    private void DropPowerup()
    {
        // Same odds as LeftRightMovement: one in four for a drop, then one of four branches.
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
            else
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
        // Worth 25, half the left-right ship's 50.
        UserInterfaceController.score += 25;
    }
}
