// Stand-in for Unity's 2D physics (no Unity here), only as much as the wheels need: a Rigidbody2D spins (torque
// through its inertia, angular drag each step, rotation kept in the transform's z angle), and a trigger collider
// (a pointer, at pointerAngle around a body's centre) overlaps the child collider of a body whose arc
// [arcFrom, arcTo), turned with the body, covers that angle: OnTriggerEnter2D and OnCollisionEnter2D (a peg's
// click) when the segment changes, OnTriggerStay2D every step.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;
        /// <summary>
        /// Unity works inertia out from the body's mass and collider shapes; here it is 1 unless a
        /// script sets it.
        /// </summary>
        public float inertia = 1f;
        public float angularDrag = 0.05f;
        float torque;

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set
            {
                Vector3 euler = transform.eulerAngles;
                transform.eulerAngles = new Vector3(euler.x, euler.y, value);
            }
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                angularVelocity += Mathf.Rad2Deg * torque / inertia;
            }
            else
            {
                this.torque += torque;
            }
        }

        internal void Step(float dt)
        {
            // Read first, so that a rotation a script gave the transform counts.
            float angle = rotation;
            angularVelocity += Mathf.Rad2Deg * torque / inertia * dt;
            torque = 0f;
            angularVelocity *= 1f / (1f + dt * angularDrag);
            if (angularVelocity != 0f)
            {
                rotation = angle + angularVelocity * dt;
            }
        }

        internal Collider2D SegmentAt(float worldAngle)
        {
            float local = Physics2D.Wrap(worldAngle - rotation);
            foreach (Collider2D segment in GetComponentsInChildren<Collider2D>())
            {
                if (!segment.isTrigger && segment.enabled && segment.Covers(local))
                {
                    return segment;
                }
            }
            return null;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float arcFrom, arcTo;
        public float pointerAngle;

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal bool Covers(float angle)
        {
            if (arcTo - arcFrom >= 360f)
            {
                return true;
            }
            float from = Physics2D.Wrap(arcFrom);
            float to = Physics2D.Wrap(arcTo);
            return from <= to ? angle >= from && angle < to : angle >= from || angle < to;
        }
    }

    /// <summary>
    /// It is empty here, where Unity's Collision2D carries the other collider, the contact points
    /// and the relative velocity.
    /// </summary>
    public class Collision2D
    {
    }

    public static class Physics2D
    {
        static Dictionary<(Collider2D, Rigidbody2D), Collider2D> touching = new Dictionary<(Collider2D, Rigidbody2D), Collider2D>();

        internal static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }

        internal static void Simulate(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies)
            {
                body.Step(dt);
            }
            Dictionary<(Collider2D, Rigidbody2D), Collider2D> now = new Dictionary<(Collider2D, Rigidbody2D), Collider2D>();
            foreach (Collider2D trigger in Object.FindObjectsOfType<Collider2D>())
            {
                if (!trigger.isTrigger || !trigger.isActiveAndEnabled)
                {
                    continue;
                }
                foreach (Rigidbody2D body in bodies)
                {
                    if (body == null || !trigger.isActiveAndEnabled || body == trigger.attachedRigidbody)
                    {
                        continue;
                    }
                    Collider2D segment = body.SegmentAt(trigger.pointerAngle);
                    if (segment == null)
                    {
                        continue;
                    }
                    Collider2D before;
                    now[(trigger, body)] = segment;
                    if (!touching.TryGetValue((trigger, body), out before) || before != segment)
                    {
                        trigger.gameObject.SendMessage("OnTriggerEnter2D", segment, SendMessageOptions.DontRequireReceiver);
                        // Unity sends no collision messages for a trigger collider; here each
                        // change of segment also sends OnCollisionEnter2D.
                        trigger.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(), SendMessageOptions.DontRequireReceiver);
                    }
                    trigger.gameObject.SendMessage("OnTriggerStay2D", segment, SendMessageOptions.DontRequireReceiver);
                }
            }
            // A pair that no longer touches is dropped without an OnTriggerExit2D, which Unity
            // sends when an overlap ends.
            touching = now;
        }
    }
}
