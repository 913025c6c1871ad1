// Stand-in for the Unity engine (not Unity itself): plain 2D bodies and colliders. There is no
// collision detection: the host says which colliders touch (Host.Touch, Host.Part).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity divides the force by the body's mass and the torque by its inertia; this stub has
    /// neither, so velocity changes as if both were 1 (Force mode scaled by Time.fixedDeltaTime,
    /// Impulse added as given).
    /// </summary>
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    /// <summary>
    /// Keeps velocity and rotation; each fixed step moves the transform by the velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float angularVelocity;
        public float linearDamping;
        public Vector2 centerOfMass;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public RigidbodyConstraints2D constraints;
        float angle;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
        }

        public float rotation
        {
            get { return angle; }
            set { angle = value; transform.rotation = Quaternion.Euler(0, 0, value); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            linearVelocity += force * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!freezeRotation) { angularVelocity += torque * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1); }
        }

        /// <summary>
        /// Unity moves the body to this position during the next physics step; this stub sets the
        /// transform at once.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }

        public void MoveRotation(float newAngle)
        {
            rotation = newAngle;
        }

        public void Sleep()
        {
            linearVelocity = Vector2.zero;
            angularVelocity = 0;
        }

        /// <summary>
        /// Whether any collider of this body touches a collider on a layer in the mask.
        /// </summary>
        public bool IsTouchingLayers(int layerMask)
        {
            foreach ((Collider2D a, Collider2D b) in Host.contacts)
            {
                if (a.attachedRigidbody == this && (layerMask & (1 << b.gameObject.layer)) != 0) { return true; }
                if (b.attachedRigidbody == this && (layerMask & (1 << a.gameObject.layer)) != 0) { return true; }
            }
            return false;
        }

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) { return; }
            linearVelocity = linearVelocity * (1 / (1 + dt * linearDamping));
            transform.position = transform.position + (Vector3)(linearVelocity * dt);
            if (!freezeRotation && angularVelocity != 0) { rotation = angle + angularVelocity * dt; }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        /// <summary>
        /// The other object's collider.
        /// </summary>
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public class Collision
    {
    }

    public class BoxCollider : Behaviour
    {
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        internal static readonly Dictionary<int, string> projectLayers = new Dictionary<int, string>();

        public static int NameToLayer(string layerName)
        {
            int index = System.Array.IndexOf(builtIn, layerName);
            if (index >= 0) { return index; }
            foreach (KeyValuePair<int, string> layer in projectLayers)
            {
                if (layer.Value == layerName) { return layer.Key; }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0) { mask |= 1 << layer; }
            }
            return mask;
        }
    }
}
