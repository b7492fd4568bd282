// Stand-in for Unity's 2D physics (Rigidbody2D, BoxCollider2D and their messages), kept plain:
// force and velocity move bodies without gravity, rotation or blocking, and overlapping boxes send
// OnTriggerEnter2D / OnTriggerExit2D / OnCollisionEnter2D to the scripts of both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        private Vector2 mForce;

        public Vector2 position => transform.position;

        public void AddForce(Vector2 force, ForceMode2D mode) => mForce += force;

        internal void Integrate(float deltaTime)
        {
            velocity += mForce * (deltaTime / mass);
            mForce = new Vector2();
            var step = velocity * deltaTime;
            transform.position += new Vector3(step.x, step.y, 0);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            var gap = a + offset - b - other.offset;
            // Size and offset are used as they stand, not scaled or turned by the transform,
            // unlike Unity, where a BoxCollider2D follows its object's scale and rotation.
            return System.Math.Abs(gap.x) < (size.x + other.size.x) / 2 && System.Math.Abs(gap.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;
    }

    internal static class Physics2D
    {
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Clear() => contacts.Clear();

        internal static void Simulate(float deltaTime)
        {
            var active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (var body in active.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.Integrate(deltaTime);

            var boxes = active.SelectMany(o => o.components).OfType<BoxCollider2D>().Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b))
                        now.Add((a, b));
                }
            var started = now.Where(p => !contacts.Contains(p)).ToList();
            var ended = contacts.Where(p => !now.Contains(p)).ToList();
            contacts = now;
            // No Stay messages and no OnCollisionExit2D are sent here, unlike Unity, which reports
            // ongoing and ended collisions too.
            foreach (var (a, b) in ended.Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
            {
                Engine.SendMessage(a.gameObject, "OnTriggerExit2D", b);
                Engine.SendMessage(b.gameObject, "OnTriggerExit2D", a);
            }
            foreach (var (a, b) in started)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }
    }
}
