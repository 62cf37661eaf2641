// Stand-in of the engine parts that are not rebuilt here: physics (a rigidbody moved once a frame, no
// collisions), animation, audio, particles, rendering components, UI and the Android bridge. They keep what the
// scripts set and do nothing more unless said. The clipboard plug-in UniPasteBoard is at the end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public bool useGravity = true;

        // Forces act for one frame on a body of unit mass and inertia.
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
        public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
        public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.rotation * torque); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            AddForce(away.normalized * (explosionForce * (1f - distance / explosionRadius)));
        }

        internal void Simulate(float dt)
        {
            if (useGravity) velocity += new Vector3(0f, -9.81f * dt, 0f);
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            transform.position += velocity * dt;
            float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f)
            {
                Vector3 axis = angularVelocity.normalized;
                float h = angle * Mathf.Deg2Rad / 2f, s = Mathf.Sin(h);
                transform.rotation = new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h)) * transform.rotation;
            }
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { public bool convex; }
    public class HingeJoint : Component { public Vector3 anchor; }
    public class Collision { public GameObject gameObject; }

    public class AnimationClip : Object { public float length; }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AudioClip : Object { public float length; }
    public class AudioSource : Behaviour
    {
        public List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>>();
        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale)); }
    }
    public static class AudioListener { public static float volume = 1f; }

    public class ParticleSystem : Component
    {
        public EmissionModule emission { get { return new EmissionModule(this); } }
        internal float emissionRate = 10f;
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public float rateOverTime { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f;
        public bool orthographic;
        public RenderTexture targetTexture;
    }

    public class Texture : Object { }
    public enum TextureFormat { ARGB32 = 5 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int width, height;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }
    public class MeshFilter : Component
    {
        Mesh shared = new Mesh();
        // As in Unity, reading mesh gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!ownsMesh) { shared = new Mesh { vertices = (Vector3[])shared.vertices.Clone(), colors = (Color[])shared.colors.Clone() }; ownsMesh = true; }
                return shared;
            }
            set { shared = value; ownsMesh = true; }
        }
        public Mesh sharedMesh { get { return shared; } set { shared = value; ownsMesh = false; } }
        bool ownsMesh;
    }

    public class LineRenderer : Component { public Color startColor = Color.white, endColor = Color.white; }
    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public float characterSize = 1f;
        public Color color = Color.white;
    }

    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("new", args); }

        void Record(string method, object[] args) { calls.Add(method + "(" + string.Join(", ", args) + ")"); }

        // A setter stores its value, putExtra its pair, startActivity logs the intent it was handed.
        public void Call(string methodName, params object[] args) { Call<AndroidJavaObject>(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "putExtra") extras[(string)args[0]] = args[1];
            else if (methodName.StartsWith("set") && args.Length == 1) fields[methodName.Substring(3).ToLowerInvariant()] = args[0];
            else if (methodName == "startActivity")
            {
                AndroidJavaObject intent = (AndroidJavaObject)args[0];
                if (intent.fields.TryGetValue("target", out object target)) intent = (AndroidJavaObject)target;
                Debug.Log("startActivity: action=" + intent.Field("action") + " type=" + intent.Field("type") + " extras={" +
                    string.Join(", ", intent.extras.Select(e => e.Key + "=" + e.Value)) + "}");
            }
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
        }
        object Field(string name) { return fields.TryGetValue(name, out object v) ? v : null; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            var result = new AndroidJavaObject(className + "." + methodName, args);
            if (args.Length > 0) result.fields["target"] = args[0];
            return (T)(object)result;
        }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
        public override string ToString() { return fields.TryGetValue("target", out object t) ? t.ToString() : className + string.Concat(calls.Take(1)); }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public class Slider : Behaviour { public float value; }
    public class ScrollRect : Behaviour { public Vector2 velocity; }
}

public static class UniPasteBoard
{
    // Stand-in of the clipboard plug-in: the text is kept here, where the host and tests read it.
    public static string Clipboard;
    public static void SetClipBoardString(string text) { Clipboard = text; }
}
