// Stand-in for the Unity engine: 2D bodies, box colliders and contacts, and components that only
// keep what they are told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal Vector2 center => transform.position + (Vector3)offset;

        internal bool Touches(Collider2D other) =>
            Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2 + Physics2D.Skin
            && Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2 + Physics2D.Skin;

        internal float DistanceTo(Vector2 point) => new Vector3(Math.Max(Math.Abs(point.x - center.x) - size.x / 2, 0),
            Math.Max(Math.Abs(point.y - center.y) - size.y / 2, 0), 0).magnitude;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        internal const float Skin = 0.01f;
        static HashSet<(Collider2D, Collider2D)> touching = new();

        static List<Collider2D> Colliders() =>
            GameObject.scene.Where(g => g.live).SelectMany(g => g.components.OfType<Collider2D>()).ToList();

        static bool Moving(GameObject gameObject) => gameObject.GetComponent<Rigidbody2D>() is { isKinematic: false };

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => c.DistanceTo(point) <= radius).ToArray();

        // Moves the bodies, lands them on solid colliders without a moving body, sends contacts.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider2D> colliders = Colliders();
            foreach (GameObject body in GameObject.scene.Where(g => g.live && Moving(g)).ToList())
            {
                Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
                rb.velocity.y -= 9.81f * dt;
                body.transform.position += (Vector3)(rb.velocity * dt);
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body && !c.isTrigger))
                {
                    foreach (Collider2D floor in colliders.Where(c => !c.isTrigger && !Moving(c.gameObject)))
                    {
                        float top = floor.center.y + floor.size.y / 2, bottom = own.center.y - own.size.y / 2;
                        if (rb.velocity.y <= 0 && bottom < top && bottom - rb.velocity.y * dt >= top - Skin
                            && Math.Abs(own.center.x - floor.center.x) < (own.size.x + floor.size.x) / 2)
                        {
                            body.transform.position.y += top - bottom;
                            rb.velocity.y = 0;
                        }
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (Moving(a.gameObject) || Moving(b.gameObject)) && a.Touches(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p)))
            {
                Contact(a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a, b);
            }
            // Only collisions get an exit message here; Unity also sends OnTriggerExit2D, which
            // this stub never does.
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                Contact("OnCollisionExit2D", a, b);
            }
            touching = now;
        }

        static void Contact(string message, Collider2D a, Collider2D b)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                self.gameObject.Send(message, a.isTrigger || b.isTrigger ? other : new Collision2D { gameObject = other.gameObject });
            }
        }
    }

    /// <summary>
    /// This stub has no controller, clips or animation events: Play only records the name, so
    /// nothing an animation event would call in Unity runs by itself.
    /// </summary>
    public class Animator : Component
    {
        // The state that Play last started.
        public string playing;
        Dictionary<string, int> parameters = new();

        public void Play(string stateName) => playing = stateName;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public int GetInteger(string name) => parameters.GetValueOrDefault(name);

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;

        public bool GetBool(string name) => GetInteger(name) == 1;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public bool enabled = true;
    }

    public class AudioSource : Component
    {
        public int plays;

        public void Play() => plays++;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
