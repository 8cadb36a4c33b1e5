using UnityEngine;

/// <summary>
/// Scripted level. Each trigger object scrolls down and spawns its wave once it falls below the
/// player's height.
/// </summary>
public class LevelOneSpawning : MonoBehaviour
{
    //Level one prefabs
    public GameObject enemyType1DR;
    public GameObject enemyType1DL;
    public GameObject enemySpreadshotLR;
    public GameObject enemyKamikaze;

    //Spawn Locations
    public Transform enemySpawn1;
    public Transform enemySpawn2;
    public Transform enemySpawn3;
    public Transform enemySpawn4;
    public Transform enemySpawn5;
    public Transform enemySpawn6;
    public Transform enemySpawn7;

    //Area triggers
    public GameObject trigger1;
    public GameObject trigger2;
    public GameObject trigger3;
    public GameObject trigger4;

    //(In game) UI Elements
    public Transform playerPosition;

    private bool trigger1Passed;
    private bool trigger2Passed;
    private bool trigger3Passed;
    private bool trigger4Passed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //All of the triggers, since all of the ships are the same height it's very easy to see where they are
        trigger1.transform.Translate(0, -3f * Time.deltaTime, 0);
        trigger2.transform.Translate(0, -3f * Time.deltaTime, 0);
        trigger3.transform.Translate(0, -3f * Time.deltaTime, 0);
        trigger4.transform.Translate(0, -3f * Time.deltaTime, 0);
        // The passed flags make each wave spawn only once, even though the trigger keeps moving.
        if (trigger1.transform.position.y < playerPosition.position.y && trigger1Passed == false)
        {
            // Spawned as children of the spawn points.
            Instantiate(enemyType1DR, enemySpawn1);
            trigger1Passed = true;
        }
        if (trigger2.transform.position.y < playerPosition.position.y && trigger2Passed == false)
        {
            Instantiate(enemyType1DL, enemySpawn3);
            trigger2Passed = true;
        }
        if (trigger3.transform.position.y < playerPosition.position.y && trigger3Passed == false)
        {
            Instantiate(enemyKamikaze, enemySpawn6);
            Instantiate(enemyKamikaze, enemySpawn7);
            Instantiate(enemyKamikaze, enemySpawn2);
            trigger3Passed = true;
        }
        if (trigger4.transform.position.y < playerPosition.position.y && trigger4Passed == false)
        {
            Instantiate(enemySpreadshotLR, enemySpawn4);
            trigger4Passed = true;
        }
    }
}
