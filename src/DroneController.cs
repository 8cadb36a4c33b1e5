using UnityEngine;

public class DroneController : MonoBehaviour
{
    [SerializeField] private GameObject bullet;
    [SerializeField] private Transform bulletSpawnPoint;
    GameObject bulletInst; //this handels the instantiate

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Listens to the same Space press as the ship, so each active drone adds one bullet per
        // press.
        if (Input.GetKeyDown(KeyCode.Space)) //this just shoots the bullets out
        {
            bulletInst = Instantiate(bullet, bulletSpawnPoint.position, transform.rotation);
        }
    }
}
