using UnityEngine;

public class MoveStraightDown : MonoBehaviour
{
    private Rigidbody2D enemy;
    public float moveSpeed;
    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //When the prefab spawns in, it will use this script to direct the movement of the enemy ship
        enemy.velocity = Vector2.down * moveSpeed; //Simple and straightforward downwards direction
    }
}
