using UnityEngine;

/// <summary>
/// Enemy bullet. It mirrors the player bullet but flies downward.
/// </summary>
public class EnemyBulletBehavior : MonoBehaviour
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
        // leftRightAngle 0.5 at speed 15 gives a velocity of (7.5, -15).
        rb.velocity = (Vector2.down + new Vector2(leftRightAngle, 0f)) * bulletSpeed; //this sends it downwards
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // There is no tag check here. When this bullet hits the player, PlayerShipController
        // removes it through the "Enemy Bullet" tag.
        if(((destroysBullet.value & (1 << collision.gameObject.layer)) > 0)) { //this documents all of the different layers that this bullet effects
            Destroy(this.gameObject); //this makes it easy to control layer collisions without having to canter to each specifc object
        }                //needs the box colliders as a trigger to work (but not rigidbody)
    }
}
