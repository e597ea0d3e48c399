// Stand-in for the Unity engine: not the engine, only the physics members that src/ calls. Boxes
// aligned with the world's axes give ray hits and the trigger messages for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box keeps its size along the world axes, and only its center offset turns; scale is
        /// ignored. Unity's BoxCollider turns and scales the whole box with its transform, so rays
        /// and overlaps differ for turned or scaled objects.
        /// </summary>
        internal Vector3 min { get { return transform.position + transform.rotation * center - size / 2; } }
        internal Vector3 max { get { return min + size; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Transform transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders()
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>()).ToList();
        }

        // The nearest box on a layer in the mask that the ray enters within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (BoxCollider box in Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                    continue;
                Vector3 min = box.min, max = box.max;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = -1;
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(d[k]) < 1e-7f)
                    {
                        if (origin[k] < min[k] || origin[k] > max[k])
                            exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        axis = k;
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (axis < 0 || enter > exit || enter < 0 || enter > best)
                    continue;
                best = enter;
                found = true;
                hitInfo.point = origin + d * enter;
                hitInfo.normal = Vector3.zero;
                hitInfo.normal[axis] = d[axis] > 0 ? -1 : 1;
                hitInfo.transform = box.transform;
            }
            return found;
        }

        // Once a frame: OnTriggerEnter when two boxes come to overlap, OnTriggerStay while they do and
        // OnTriggerExit when they part, to the scripts on both objects.
        internal static void Step()
        {
            // Any two overlapping boxes get trigger messages here. In Unity one of them must be a
            // trigger and a Rigidbody must be involved, so touching solid boxes also send
            // OnTriggerEnter in this stub.
            List<BoxCollider> boxes = Colliders();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                        Tell(boxes[i], boxes[j], touching.Contains((boxes[i], boxes[j])) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
            foreach ((BoxCollider a, BoxCollider b) in touching)
                if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Tell(a, b, "OnTriggerExit");
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            for (int k = 0; k < 3; k++)
                if (amin[k] >= bmax[k] || bmin[k] >= amax[k])
                    return false;
            return true;
        }

        static void Tell(BoxCollider a, BoxCollider b, string message)
        {
            foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(s, message, b);
            foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(s, message, a);
        }
    }
}
