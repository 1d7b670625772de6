// Stand-in for the Unity engine: the built-in components the scripts use, each plain. No renderer:
// textures are blank and audio sources only remember whether they play and that they started.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        public Vector2 velocity;
    }

    public class Collider2D : Component {
        static int count;
        internal readonly int id = ++count;

        internal virtual Vector2 box => Vector2.zero;

        internal bool Overlaps(Collider2D other) {
            Vector2 d = (Vector2)transform.position - (Vector2)other.transform.position;
            return Mathf.Abs(d.x) * 2f < box.x + other.box.x && Mathf.Abs(d.y) * 2f < box.y + other.box.y;
        }

        /// <summary>Where a ray from origin along the unit direction enters the box, if it does.</summary>
        internal bool Hit(Vector2 origin, Vector2 direction, out float distance) {
            Vector2 min = (Vector2)transform.position - box / 2f, max = (Vector2)transform.position + box / 2f;
            float near = 0f, far = float.MaxValue;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int axis = 0; axis < 2; axis++) {
                if (Mathf.Abs(d[axis]) < 1e-6f) {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis]) near = float.MaxValue;
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 box => size;
    }

    /// <summary>
    /// Remembers the last trigger. A clip of clipLength seconds whose end event is clipEvent sends
    /// that message to its object once the length has passed.
    /// </summary>
    public class Animator : Component {
        public float clipLength;
        public string clipEvent;
        float played;
        bool ended;

        public string trigger { get; private set; }

        public void SetTrigger(string name) {
            trigger = name;
        }

        void Update() {
            played += Time.deltaTime;
            if (clipEvent != null && !ended && played >= clipLength) {
                ended = true;
                gameObject.SendMessage(clipEvent);
            }
        }
    }

    public class AudioSource : Component {
        /// <summary>Every source started, in order, for the host to read and empty; nothing is heard.</summary>
        public static readonly List<AudioSource> Started = new List<AudioSource>();

        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Started.Add(this);
        }

        public void Stop() {
            isPlaying = false;
        }
    }

    public class Renderer : Component {
        public Material material = new Material();
        public Material sharedMaterial => material;
    }

    public class Material {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string name, Vector2 offset) {
            mainTextureOffset = offset;
        }
    }

    public class Texture : Object {
    }

    public class TextAsset : Object {
        public string text;
    }

    public class GUIText : Component {
    }

    public class Camera : Component {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return position;
        }
    }
}
