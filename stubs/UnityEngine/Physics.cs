// Stand-in for the Unity engine: colliders, bodies, the camera's ray and plain physics queries, as
// the scripts in src/ call them. Not Unity's code and no physics engine: every enabled collider is
// an axis-aligned unit box at its object's position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class MeshCollider : Collider
    {
    }

    /// <summary>
    /// Moves its transform by the motion it is given; the host says whether it is grounded.
    /// </summary>
    public class CharacterController : Collider
    {
        public bool isGrounded;
        public float height = 2;
        public Vector3 center;

        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 moveDirection;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.ActiveComponents<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// The cursor is locked at the centre, so the ray runs from the camera along its forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / Vector3.Distance(direction, new Vector3());
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest box within maxDistance, skipping boxes that hold the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            float[] along = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (Collider collider in Colliders())
            {
                float[] from = Offset(ray.origin, collider.transform.position);
                float near = 0;
                float far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (along[i] == 0)
                    {
                        far = Math.Abs(from[i]) > 0.5f ? -1 : far;
                        continue;
                    }
                    float enter = (-0.5f - from[i]) / along[i];
                    float exit = (0.5f - from[i]) / along[i];
                    near = Math.Max(near, Math.Min(enter, exit));
                    far = Math.Min(far, Math.Max(enter, exit));
                }
                if (from.All(d => Math.Abs(d) <= 0.5f) || near > far || near > hitInfo.distance)
                {
                    continue;
                }
                hitInfo = new RaycastHit { collider = collider, distance = near };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out RaycastHit hitInfo, maxDistance);
        }

        /// <summary>
        /// Fills results with the colliders on the mask's layers whose box touches the sphere.
        /// </summary>
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
        {
            int found = 0;
            foreach (Collider collider in Colliders())
            {
                float[] gap = Offset(position, collider.transform.position).Select(d => Math.Max(Math.Abs(d) - 0.5f, 0)).ToArray();
                if (found < results.Length && (layerMask & 1 << collider.gameObject.layer) != 0 && gap.Sum(d => d * d) <= radius * radius)
                {
                    results[found++] = collider;
                }
            }
            return found;
        }

        static float[] Offset(Vector3 point, Vector3 centre) => new[] { point.x - centre.x, point.y - centre.y, point.z - centre.z };

        static IEnumerable<Collider> Colliders() => GameObject.ActiveComponents<Collider>().Where(c => c.enabled);
    }
}
