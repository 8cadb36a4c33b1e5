// A stand-in for the Unity engine, not the engine: 2D bodies and box colliders. The Engine class
// moves the bodies and delivers the contacts.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 apart = transform.position - other.transform.position;
            return System.Math.Abs(apart.x) * 2f < size.x + other.size.x && System.Math.Abs(apart.y) * 2f < size.y + other.size.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
    }
}
