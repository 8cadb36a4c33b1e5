using UnityEngine;

/// <summary>
/// Player bullet. It flies up with an optional sideways drift and is removed after destroyTime
/// seconds, on hitting a masked layer, or on hitting an enemy.
/// </summary>
public class BulletBehavior : MonoBehaviour
{
    public float bulletSpeed = 15f;
    public float destroyTime = 3f;
    public float leftRightAngle;
    public LayerMask destroysBullet;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); //this gets the rigidbody
        // With leftRightAngle 0.5 and speed 15 the velocity is (7.5, 15), so angled shots travel
        // faster than straight ones.
        rb.velocity = (Vector2.up + new Vector2(leftRightAngle, 0f)) * bulletSpeed; //this sends it upwards
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Shifts a 1 into the collider's layer bit (layer 8 gives 256) and tests it against the
        // mask.
        if(((destroysBullet.value & (1 << collision.gameObject.layer)) > 0)) { //this documents all of the different layers that this bullet effects
            Destroy(this.gameObject); //this makes it easy to control layer collisions without having to canter to each specifc object
        }                //needs the box colliders as a trigger to work (but not rigidbody)

        if (collision.tag == "Enemy")
        {
            Destroy(this.gameObject);
        }
    }
}
