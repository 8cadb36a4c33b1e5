/*
 * Moves pointABCD along a cubic Bezier curve from pointA to pointD by nesting linear
 * interpolations, looping once every second.
 */
using UnityEngine;

public class LerpTesting : MonoBehaviour
{
    [SerializeField] private Transform pointA;
    [SerializeField] private Transform pointB;
    [SerializeField] private Transform pointC;
    [SerializeField] private Transform pointD;
    [SerializeField] private Transform pointAB;
    [SerializeField] private Transform pointBC;
    [SerializeField] private Transform pointCD;
    [SerializeField] private Transform pointAB_BC;
    [SerializeField] private Transform pointBC_CD;
    [SerializeField] private Transform pointABCD;
    private float interpolateAmount;
    public float movementSpeed;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        interpolateAmount += Time.deltaTime;
        // Wraps the time into 0 up to 1, and after the multiply by movementSpeed any value above 1
        // gets clamped by Vector3.Lerp, so with a speed of 2 the point waits at pointD for the
        // second half of each loop.
        interpolateAmount %= 1;
        //End result
        pointABCD.position = CubicLerp(pointA.position, pointB.position, pointC.position, pointD.position, interpolateAmount * movementSpeed); //this works perfectly, per frame
    }
    Vector3 QuadraticLerp(Vector3 a, Vector3 b, Vector3 c, float t)
    {
        //technique
        Vector3 ab = Vector3.Lerp(a, b, t);
        Vector3 bc = Vector3.Lerp(b, c, t);
        // With a=0, b=2, c=0 and t=0.5, ab and bc both come out as 1, so the result is 1.
        return Vector3.Lerp(ab, bc, t);
    }
    Vector3 CubicLerp(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
    {
        Vector3 ab_bc = QuadraticLerp(a, b, c, t);
        Vector3 bc_cd = QuadraticLerp(b, c, d, t);
        return Vector3.Lerp(ab_bc, bc_cd, t);
    }
}
