/*
 * Moves this object along an arc from sunrise to sunset over journeyTime seconds.
 */
using UnityEngine;

public class SlerpTesting : MonoBehaviour
{
    public Transform sunrise;
    public Transform sunset;
    public float journeyTime = 1.0f;

    private float startTime;
    
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 center = (sunrise.position + sunset.position) * 0.5F;
        // Dropping the centre one unit below the midpoint makes the two offsets point at different
        // angles, so Slerp bends the path into an arc, and center gets added back after.
        center -= new Vector3(0, 1, 0);
        Vector3 riseRelCenter = sunrise.position - center;
        Vector3 setRelCenter = sunset.position - center;
        float fracComplete = (Time.time - startTime) / journeyTime;
        transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
        transform.position += center;
    }
}
