/*
 * Draws a cubic Bezier curve from the first four controlPoints in the Scene view, with lines for
 * its two handles.
 */
using UnityEngine;

public class Route : MonoBehaviour
{
    [SerializeField] private Transform[] controlPoints;
    private Vector2 gizmosPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnDrawGizmos()
    {
        // Samples the curve in steps of 0.05, which draws about 21 spheres.
        for(float t = 0; t <= 1; t += 0.05f)
        {
            // These are the cubic Bernstein weights: at t=0.5 they are 0.125, 0.375, 0.375 and
            // 0.125, and they always add up to 1.
            gizmosPosition = (Mathf.Pow(1 - t, 3) * controlPoints[0].position) +
                (3 * Mathf.Pow(1 - t, 2) * t * controlPoints[1].position) +
                (3 * (1 - t) * Mathf.Pow(t, 2) * controlPoints[2].position) +
                (Mathf.Pow(t, 3) * controlPoints[3].position);

            Gizmos.DrawSphere(gizmosPosition, 0.25f);
        }
        Gizmos.DrawLine(new Vector2(controlPoints[0].position.x, controlPoints[0].position.y), new Vector2(controlPoints[1].position.x, controlPoints[1].position.y));

        Gizmos.DrawLine(new Vector2(controlPoints[2].position.x, controlPoints[2].position.y), new Vector2(controlPoints[3].position.x, controlPoints[3].position.y));
    }
}
