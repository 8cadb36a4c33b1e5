using UnityEngine;

public class BackgroundScrolling : MonoBehaviour
{
    public float scrollingSpeed;
   
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0f, scrollingSpeed * Time.deltaTime * -1f, 0f);
        // After scrolling 10.8 units down, the background snaps back to the origin, resetting x as
        // well.
        if (transform.position.y <= -10.8)
        {
            transform.position = new Vector2(0.0f, 0.0f);
        }
    }
}
