// Stand-in for the Unity engine, not the engine itself: 2D physics on boxes, with ray casts and
// trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public abstract class Collider2D : Behaviour {
        public bool isTrigger;

        internal abstract Vector2 extents { get; }
        internal Vector2 centre { get { return transform.position; } }

        /// <summary>
        /// The two boxes overlap; boxes that only share an edge don't.
        /// </summary>
        public bool IsTouching(Collider2D collider_) {
            Vector2 distance = centre - collider_.centre;
            Vector2 reach = extents + collider_.extents;
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y;
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;

        internal override Vector2 extents { get { return size / 2; } }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D {
        internal static readonly List<Collider2D> s_colliders = new List<Collider2D>();
        private static HashSet<(Collider2D, Collider2D)> s_pairs = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The nearest box on a layer in the mask that the ray enters within the distance. A box
        /// the ray starts on and leaves is not hit.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin_, Vector2 direction_, float distance_, int layerMask_) {
            RaycastHit2D nearest = new RaycastHit2D();
            foreach(Collider2D collider in Live()) {
                if((layerMask_ & (1 << collider.gameObject.layer)) == 0) {
                    continue;
                }
                float enter = 0;
                float exit = distance_;
                if(Slab(origin_.x, direction_.x, collider.centre.x, collider.extents.x, ref enter, ref exit)
                   && Slab(origin_.y, direction_.y, collider.centre.y, collider.extents.y, ref enter, ref exit)
                   && enter < exit && (nearest.collider == null || enter < nearest.distance)) {
                    nearest = new RaycastHit2D { collider = collider, distance = enter };
                }
            }
            return nearest;
        }

        private static bool Slab(float origin_, float direction_, float centre_, float extent_, ref float enter_, ref float exit_) {
            if(direction_ == 0) {
                return Math.Abs(origin_ - centre_) < extent_;
            }
            float near = (centre_ - extent_ - origin_) / direction_;
            float far = (centre_ + extent_ - origin_) / direction_;
            enter_ = Math.Max(enter_, Math.Min(near, far));
            exit_ = Math.Min(exit_, Math.Max(near, far));
            return true;
        }

        private static List<Collider2D> Live() {
            s_colliders.RemoveAll(c => c.m_destroyed);
            return s_colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>
        /// Compares the overlapping pairs with the last step's: exits for pairs that ended, enters for
        /// new pairs, then stays for every pair, each sent to the scripts on both colliders' objects,
        /// pairs in the order the colliders were made. A parent's and its child's colliders are one
        /// body and don't report each other.
        /// </summary>
        internal static void Step() {
            List<Collider2D> live = Live();
            List<(Collider2D, Collider2D)> pairs = new List<(Collider2D, Collider2D)>();
            for(int i = 0; i < live.Count; ++i) {
                for(int j = i + 1; j < live.Count; ++j) {
                    Transform a = live[i].transform;
                    Transform b = live[j].transform;
                    if(a != b && a.parent != b && b.parent != a && live[i].IsTouching(live[j])) {
                        pairs.Add((live[i], live[j]));
                    }
                }
            }
            foreach((Collider2D, Collider2D) pair in s_pairs.Where(p => !pairs.Contains(p)).ToList()) {
                Report(pair, "OnTriggerExit2D");
            }
            foreach((Collider2D, Collider2D) pair in pairs.Where(p => !s_pairs.Contains(p)).ToList()) {
                Report(pair, "OnTriggerEnter2D");
            }
            foreach((Collider2D, Collider2D) pair in pairs) {
                Report(pair, "OnTriggerStay2D");
            }
            s_pairs = new HashSet<(Collider2D, Collider2D)>(pairs);
        }

        private static void Report((Collider2D, Collider2D) pair_, string message_) {
            foreach(Component component in pair_.Item1.gameObject.m_components.ToArray()) {
                Engine.Send(component, message_, pair_.Item2);
            }
            foreach(Component component in pair_.Item2.gameObject.m_components.ToArray()) {
                Engine.Send(component, message_, pair_.Item1);
            }
        }

        internal static void Clear() {
            s_colliders.Clear();
            s_pairs.Clear();
        }
    }
}
