using UnityEngine;

public class DeletePowerups : MonoBehaviour
{
    [SerializeField]private float destroyTime = 3f;
    // Start is called before the first frame update
    void Start()
    {
        // A powerup that is not picked up vanishes after destroyTime seconds.
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
