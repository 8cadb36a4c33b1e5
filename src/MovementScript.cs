using UnityEngine;

public class MovementScript : MonoBehaviour

{
    private float speed = 10.0f;
    private Vector2 target = new Vector2(0,0);
    private Vector2 position; //current position
    // Speed for target (on screen space)
    Camera cam;


    //New code
    public Transform startPoint;
    public Transform endPoint;

    // Start is called before the first frame update
    void Start()
    {
        position = gameObject.transform.position; // setting the current position to the object's position/gameobject in this code
        // Cached so that OnGUI does not look up the main camera on every event.
        cam = Camera.main; //tried making the script work without this but I couldn't get it to registor for some reason
    }
    void Update()
    {
        //movement with custom startpoint and endpoint
        float journey = speed * Time.deltaTime;
        // One step a frame from where the object stands, stopping at endPoint.
        transform.position = Vector2.MoveTowards(transform.position, endPoint.position, journey);
    }

    void OnGUI() //moving function called as we're using OnGUI function
    {
        //creating a smooth pathway for the object to move between points
        Event currentEvent = Event.current; //this is just calling the current order time
        Vector2 mousePos = new Vector2();

        Vector2 point = new Vector2(); // generating a new point under screen space but also in world space 

        /*for Unity game space*/
        mousePos.x = currentEvent.mousePosition.x;
        // IMGUI counts y from the top and screen space counts from the bottom. With a pixelHeight
        // of 1080, a mouse y of 100 becomes 980.
        mousePos.y = cam.pixelHeight - currentEvent.mousePosition.y;

        point = cam.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 0));

        if (Input.GetMouseButtonDown(0))
        {
            target = point; //where on screen we want the player to move to. By comparing the x and y coordinates between screen space and game space
        }
    }
}
