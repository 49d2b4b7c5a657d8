// Stand-in for the Unity engine: the parts the scripts use. There is no renderer, no audio device
// and no physics solver: parts keep their state, the camera maps screen and world, colliders answer
// ray casts, bodies integrate their forces and sounds report what plays. No Unity code.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Art placeholder: a sprite with a name only.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    /// <summary>Sound placeholder: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Material : Object { public Color color = Color.white; }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; normals = new Vector3[0]; }
        /// <summary>Each vertex gets the mean of the normals of the triangles it belongs to.</summary>
        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], n = Vector3.Cross(vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a).normalized;
                for (int k = 0; k < 3; k++) normals[triangles[i + k]] += n;
            }
            for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
        }
    }

    /// <summary>Orthographic camera looking along +z; its viewport rect and aspect follow Screen.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f);
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public float aspect => rect.width * Screen.width / (rect.height * Screen.height);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float vx = (p.x / Screen.width - rect.x) / rect.width, vy = (p.y / Screen.height - rect.y) / rect.height;
            return new Vector3(c.x + (2 * vx - 1) * orthographicSize * aspect, c.y + (2 * vy - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float vx = ((w.x - c.x) / (orthographicSize * aspect) + 1) / 2, vy = ((w.y - c.y) / orthographicSize + 1) / 2;
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public class SpriteRenderer : Component { public Color color = Color.white; public Sprite sprite; }
    public class TextMesh : Component { public string text = ""; public Color color = Color.white; }
    public class Light : Component { public Color color = Color.white; public float range = 10, intensity = 1; }
    public class TrailRenderer : Component { public Color startColor = Color.white, endColor = Color.white; }
    public class MeshFilter : Component { public Mesh mesh; }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
        internal override Component Copy()
        {
            var c = (MeshRenderer)base.Copy();
            c.material = new Material { color = material.color };
            return c;
        }
    }

    /// <summary>Answers a ray given in the collider's own space: the ray's parameter at the hit, or -1.</summary>
    public abstract class Collider : Component { internal abstract float Hit(Vector3 o, Vector3 d); }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override float Hit(Vector3 o, Vector3 d)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] hi = { lo[0] + size.x, lo[1] + size.y, lo[2] + size.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return -1; continue; }
                float a = (lo[i] - oo[i]) / dd[i], b = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(a, b)); far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : -1;
        }
    }

    /// <summary>Hits the mesh's triangles from either side.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override float Hit(Vector3 o, Vector3 d)
        {
            float best = -1;
            if (sharedMesh == null) return best;
            Vector3[] v = sharedMesh.vertices;
            int[] t = sharedMesh.triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = v[t[i]], e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a, p = Vector3.Cross(d, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-9f) continue;
                Vector3 s = o - a, q = Vector3.Cross(s, e1);
                float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(d, q) / det, k = Vector3.Dot(e2, q) / det;
                if (u >= 0 && w >= 0 && u + w <= 1 && k >= 0 && (best < 0 || k < best)) best = k;
            }
            return best;
        }
    }

    /// <summary>Plain integration: forces change the velocity, the velocity moves the object each frame.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        /// <summary>The mean of the vertices of this object's MeshCollider.</summary>
        public Vector3 centerOfMass
        {
            get
            {
                Vector3[] v = GetComponent<MeshCollider>()?.sharedMesh?.vertices;
                return v == null || v.Length == 0 ? Vector3.zero : v.Aggregate(Vector3.zero, (s, p) => s + p) / v.Length;
            }
        }
        public void AddForce(Vector3 force) => velocity += force / mass * Engine.dt;
        /// <summary>Pushes away from the centre, fading to nothing at the radius.</summary>
        public void AddExplosionForce(float force, Vector3 center, float radius)
        {
            Vector3 away = transform.position - center;
            if (away.magnitude < radius) AddForce(away.normalized * force * (1 - away.magnitude / radius));
        }
        internal void Step() => transform.position += velocity * Engine.dt;
    }

    /// <summary>Plays nothing aloud: isPlaying holds from Play until the clip's length has passed, or Stop.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true, loop;
        bool playing;
        float from, startedAt;
        public float time
        {
            get => playing ? from + Time.time - startedAt : from;
            set { from = value; startedAt = Time.time; }
        }
        public bool isPlaying => playing && clip != null && (loop || time < clip.length);
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; from = 0; }
        void Awake() { if (playOnAwake && clip != null) Play(); }
        internal override Component Copy()
        {
            var c = (AudioSource)base.Copy();
            c.playing = false; c.from = 0;
            return c;
        }
    }
}
