// Stand-in for the engine (UnityEngine), part 4: a plain physics. Bodies fall under gravity and the
// accelerations added to them; a body held by an unbroken FixedJoint stays put. Colliders are world-axis
// boxes; overlaps send the trigger and collision messages, with no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        internal Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode) { acceleration += force; }
    }

    public class FixedJoint : Component
    {
        public float breakForce = float.PositiveInfinity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public Rigidbody rigidbody { get; internal set; }
    }

    internal static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(List<GameObject> active)
        {
            foreach (var body in active.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                var joint = body.GetComponent<FixedJoint>();
                if (joint && joint.breakForce < body.mass * -gravity.y) Object.DestroyImmediate(joint);
                if (!joint && !body.isKinematic)
                {
                    body.velocity += (gravity + body.acceleration) * Time.deltaTime;
                    body.transform.position += body.velocity * Time.deltaTime;
                }
                body.acceleration = Vector3.zero;
            }
            // Where one of a pair has a body: OnTriggerEnter to both when a pair with a trigger starts
            // to overlap; OnCollisionEnter, then OnCollisionStay, while two solid ones overlap.
            var colliders = active.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (!a.rigidbody && !b.rigidbody) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool first = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!first) continue;
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                        continue;
                    }
                    var message = first ? "OnCollisionEnter" : "OnCollisionStay";
                    a.gameObject.SendMessage(message, new Collision { rigidbody = b.rigidbody });
                    b.gameObject.SendMessage(message, new Collision { rigidbody = a.rigidbody });
                }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            var d = a.transform.position + a.center - b.transform.position - b.center;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y;
        }
    }
}
