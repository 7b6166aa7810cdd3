// Stand-in for Unity's built-in components and assets: audio, rendering, lights, particles,
// animators, movies (no output device: each keeps the state set on it; missing art and sound are
// blank placeholders with a name), and trigger-only physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds; 0 for a blank placeholder that plays until stopped.</summary>
        public float length;
        public AudioClip() { }
        public AudioClip(string name, float length = 0f) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public int priority = 128;
        public float time;
        bool playing;
        static readonly List<AudioSource> sounding = new List<AudioSource>();

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; time = 0f; if (playing && !sounding.Contains(this)) sounding.Add(this); }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; time = 0f; }

        internal static void Advance(float dt)
        {
            foreach (AudioSource s in sounding.ToArray())
            {
                if (s.destroyed || !s.playing) { sounding.Remove(s); continue; }
                s.time += dt * Math.Abs(s.pitch);
                if (s.clip != null && s.clip.length > 0f && s.time >= s.clip.length)
                {
                    if (s.loop) s.time -= s.clip.length;
                    else { s.playing = false; s.time = 0f; }
                }
            }
        }
    }

    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(string name) : base(name) { }
    }

    public class MovieTexture : Texture
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }
        public Material(string name) { this.name = name; }
        /// <summary>
        /// Values go into a private table that nothing here reads back, so SetColor on "_Color"
        /// leaves the color field as it was. In Unity, the color property and the "_Color" property
        /// are one value.
        /// </summary>
        public void SetColor(string property, Color value) { properties[property] = value; }
        public void SetFloat(string property, float value) { properties[property] = value; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// This is a plain field holding one new Material per renderer. Unity's material property
        /// instead makes a copy of the shared material the first time it is read.
        /// </summary>
        public Material material = new Material();
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The argument is ignored and only this system stops. In Unity, true stops the child
        /// particle systems as well.
        /// </summary>
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "";
        public void Play(string stateName) { state = stateName; }
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Colliders start as triggers here, while Unity's default is false. Physics.Step never
        /// reads this flag, so a collider set to false still gets OnTriggerEnter and OnTriggerExit,
        /// where Unity would give it collision messages instead.
        /// </summary>
        public bool isTrigger = true;

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        internal virtual Bounds WorldBounds() { return new Bounds(); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            return new Bounds(transform.TransformPoint(center), half, -1f);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r), r);
        }
    }

    /// <summary>A collider's world shape: a box (radius below 0) or a sphere.</summary>
    internal struct Bounds
    {
        public Vector3 middle, half;
        public float radius;
        public Bounds(Vector3 middle, Vector3 half, float radius) { this.middle = middle; this.half = half; this.radius = radius; }

        public bool Same(Bounds o) { return middle.x == o.middle.x && middle.y == o.middle.y && middle.z == o.middle.z && half.x == o.half.x && half.y == o.half.y && half.z == o.half.z && radius == o.radius; }

        public bool Overlaps(Bounds o)
        {
            if (radius >= 0f && o.radius >= 0f) return Vector3.Distance(middle, o.middle) <= radius + o.radius;
            if (radius < 0f && o.radius < 0f)
                return Math.Abs(middle.x - o.middle.x) <= half.x + o.half.x && Math.Abs(middle.y - o.middle.y) <= half.y + o.half.y
                    && Math.Abs(middle.z - o.middle.z) <= half.z + o.half.z;
            Bounds box = radius < 0f ? this : o, ball = radius < 0f ? o : this;
            Vector3 d = ball.middle - box.middle;
            Vector3 nearest = new Vector3(Mathf.Clamp(d.x, -box.half.x, box.half.x), Mathf.Clamp(d.y, -box.half.y, box.half.y), Mathf.Clamp(d.z, -box.half.z, box.half.z));
            return Vector3.Distance(d, nearest) <= ball.radius;
        }
    }

    /// <summary>Trigger events only: overlaps of enabled colliders of active objects, a pair
    /// counting when at least one side has a Rigidbody. Only colliders that moved (or came in)
    /// are tested again; a pair whose side went away ends without a message, as in Unity.</summary>
    internal static class Physics
    {
        static readonly Dictionary<Collider, HashSet<Collider>> partners = new Dictionary<Collider, HashSet<Collider>>();
        static readonly Dictionary<Collider, Bounds> last = new Dictionary<Collider, Bounds>();

        internal static void Reset() { partners.Clear(); last.Clear(); }

        static HashSet<Collider> Partners(Collider c)
        {
            HashSet<Collider> set;
            if (!partners.TryGetValue(c, out set)) { set = new HashSet<Collider>(); partners[c] = set; }
            return set;
        }

        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            List<Bounds> shapes = new List<Bounds>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            Dictionary<Collider, int> index = new Dictionary<Collider, int>();
            foreach (Component c in Engine.Live)
            {
                Collider col = c as Collider;
                if (col == null || col.destroyed || !col.enabled || !col.gameObject.activeInHierarchy) continue;
                index[col] = all.Count;
                all.Add(col);
                shapes.Add(col.WorldBounds());
                Rigidbody body = col.attachedRigidbody;
                bodies.Add(body == null ? null : body);
            }
            foreach (Collider gone in new List<Collider>(partners.Keys))
            {
                if (index.ContainsKey(gone)) continue;
                foreach (Collider p in partners[gone])
                {
                    HashSet<Collider> other;
                    if (partners.TryGetValue(p, out other)) other.Remove(gone);
                }
                partners.Remove(gone);
            }
            bool[] moved = new bool[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                Bounds before;
                moved[i] = !last.TryGetValue(all[i], out before) || !before.Same(shapes[i]);
            }
            last.Clear();
            for (int i = 0; i < all.Count; i++) last[all[i]] = shapes[i];

            List<Collider[]> entered = new List<Collider[]>();
            List<Collider[]> exited = new List<Collider[]>();
            for (int i = 0; i < all.Count; i++)
            {
                if (!moved[i]) continue;
                HashSet<Collider> mine = Partners(all[i]);
                foreach (Collider p in new List<Collider>(mine))
                {
                    if (shapes[i].Overlaps(shapes[index[p]])) continue;
                    mine.Remove(p);
                    partners[p].Remove(all[i]);
                    exited.Add(new[] { all[i], p });
                }
                for (int j = 0; j < all.Count; j++)
                {
                    if (j == i || moved[j] && j < i || mine.Contains(all[j])) continue;
                    if (ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[j], null)) continue;
                    if (!ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!shapes[i].Overlaps(shapes[j])) continue;
                    mine.Add(all[j]);
                    Partners(all[j]).Add(all[i]);
                    entered.Add(new[] { all[i], all[j] });
                }
            }
            foreach (Collider[] p in entered) Send(p, "OnTriggerEnter");
            foreach (Collider[] p in exited) Send(p, "OnTriggerExit");
        }

        static void Send(Collider[] p, string message)
        {
            Deliver(p[0], p[1], message);
            Deliver(p[1], p[0], message);
        }

        // To the collider's object and, when the body sits on a parent, to the body's object too.
        static void Deliver(Collider self, Collider other, string message)
        {
            if (self.destroyed || other.destroyed) return;
            if (message == "OnTriggerEnter" && (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)) return;
            Engine.SendTrigger(self.gameObject, message, other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Engine.SendTrigger(body.gameObject, message, other);
        }
    }
}
