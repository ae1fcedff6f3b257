// Stand-in for the Unity engine: camera, input, sprites, sound, particles and plain 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main =>
            Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // The screen is 800 x 480 pixels and shows 7.5 units above and below the camera's centre.
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float x = (screen.x - 400) / 32, y = (screen.y - 240) / 32;
            double turn = transform.rotation.eulerAngles.z * Math.PI / 180;
            var c = transform.position;
            return new Vector3(c.x + x * (float)Math.Cos(turn) - y * (float)Math.Sin(turn), c.y + x * (float)Math.Sin(turn) + y * (float)Math.Cos(turn), c.z);
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        /// <summary>
        /// Names never set give false and 0 here, whereas Unity throws for a button or axis missing
        /// from its input settings; GetAxis is unsmoothed, so it equals GetAxisRaw.
        /// </summary>
        public static bool GetButton(string button) => held.Contains(button);
        public static bool GetButtonDown(string button) => down.Contains(button);
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out var v) ? v : 0;
        public static float GetAxisRaw(string axis) => GetAxis(axis);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public void Play() => Console.WriteLine($"AudioSource plays {clip?.name} at pitch {pitch:0.###}");
    }

    public class ParticleSystem : Component { }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        float spin;
        Vector2? target;

        public Vector2 position => transform.position;
        public void MovePosition(Vector2 p) => target = p;
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
        public void AddTorque(float torque) => spin += torque * Time.fixedDeltaTime;

        internal void Step()
        {
            Vector2 p = position;
            // Only Dynamic bodies follow their velocity here; a Kinematic one moves only through
            // MovePosition, while Unity also moves Kinematic bodies by velocity.
            if (target is Vector2 t)
            {
                velocity = (t - p) * (1 / Time.fixedDeltaTime);
                p = t;
                target = null;
            }
            else if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += Vector2.up * (-9.81f * gravityScale * Time.fixedDeltaTime);
                p += velocity * Time.fixedDeltaTime;
                if (spin != 0) transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + spin * Time.fixedDeltaTime);
            }
            transform.position = new Vector3(p.x, p.y, transform.position.z);
        }

        // A box of |localScale| about the position.
        internal Vector2 HalfSize() => new Vector2(Math.Abs(transform.localScale.x) / 2, Math.Abs(transform.localScale.y) / 2);
    }

    static class Physics2D
    {
        internal static HashSet<(Rigidbody2D, Rigidbody2D)> touching = new HashSet<(Rigidbody2D, Rigidbody2D)>();

        internal static void Step()
        {
            var bodies = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var b in bodies) b.Step();
            var now = new HashSet<(Rigidbody2D, Rigidbody2D)>();
            for (int i = 0; i < bodies.Count; i++)
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    Rigidbody2D a = bodies[i], b = bodies[j];
                    Vector2 ha = a.HalfSize(), hb = b.HalfSize();
                    // Boxes from localScale take the place of colliders, and overlaps are only
                    // reported, never pushed apart as Unity does for Dynamic bodies; there is no
                    // OnCollisionStay2D or OnCollisionExit2D.
                    if ((a.bodyType == RigidbodyType2D.Dynamic || b.bodyType == RigidbodyType2D.Dynamic)
                        && Math.Abs(a.position.x - b.position.x) < ha.x + hb.x && Math.Abs(a.position.y - b.position.y) < ha.y + hb.y)
                    {
                        now.Add((a, b));
                        if (touching.Contains((a, b))) continue;
                        Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = a.velocity - b.velocity });
                        Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = b.velocity - a.velocity });
                    }
                }
            touching = now;
        }
    }
}
