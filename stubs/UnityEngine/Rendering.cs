// Stand-in for the Unity engine (UnityEngine): the renderer-, physics- and audio-side types src uses
// (Texture, Texture2D, Material, Shader, Font, Camera, Animation, AnimationClip, AnimationCurve, Keyframe,
// WrapMode, Collider, BoxCollider, Collision, Rigidbody, ParticleSystem, AudioListener, AudioSource). Nothing is rendered or
// simulated: they record what is set. A Texture2D keeps its size and a pixel array (clear until
// written); ReadPixels has no frame buffer to read, so it copies clear pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            w = Math.Max(0, width);
            h = Math.Max(0, height);
            pixels = new Color[w * h];
        }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }

        // Copies the screen rectangle source to (destX, destY): the stand-in screen is clear.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sw = (int)source.width, sh = (int)source.height;
            for (int y = 0; y < sh; y++)
                for (int x = 0; x < sw; x++) SetPixel(destX + x, destY + y, Color.clear);
        }

        public void Apply() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException("source");
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, Color> kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Texture> kv in source.textures) textures[kv.Key] = kv.Value;
        }

        public Shader shader;

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
    }

    public class Font : Object { }

    // Shader.Find names a shader; there are no shader programs here.
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    // Camera.main is the first enabled camera on an active object tagged "MainCamera". The viewport
    // conversions are the real projection (perspective by fieldOfView, or orthographic by
    // orthographicSize) with aspect Screen.width / Screen.height; z is the distance along forward.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half extents of the view at distance z.
        Vector2 HalfSize(float z)
        {
            float hh = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(hh * aspect, hh);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfSize(local.z);
            if (half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfSize(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class AnimationClip : Object
    {
    }

    // No clips are simulated: Play starts the (default or named) animation and it counts as playing
    // until Stop.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        string playing;

        public bool isPlaying { get { return playing != null; } }

        public bool Play() { playing = clip != null ? clip.name : ""; return true; }
        public void Stop() { playing = null; }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    // Evaluate: cubic Hermite between the keys (by their tangents), clamped outside them.
    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> keyList = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            if (keys != null) foreach (Keyframe k in keys) AddKey(k);
        }

        public Keyframe[] keys
        {
            get { return keyList.ToArray(); }
        }

        public int length { get { return keyList.Count; } }

        public int AddKey(Keyframe key)
        {
            int i = keyList.FindIndex(k => k.time > key.time);
            if (i < 0) i = keyList.Count;
            keyList.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            int n = keyList.Count;
            if (n == 0) return 0f;
            if (time <= keyList[0].time) return keyList[0].value;
            if (time >= keyList[n - 1].time) return keyList[n - 1].value;
            int i = 1;
            while (keyList[i].time < time) i++;
            Keyframe a = keyList[i - 1], b = keyList[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    // What a collision message (OnCollisionEnter) is given; no physics runs here to send one.
    public class Collision { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public void Sleep() { }
        public void WakeUp() { }
    }

    // Records its state; no particles are simulated.
    public class ParticleSystem : Component
    {
        public bool loop { get; set; }

        public void Play() { }
        public void Stop() { }
    }

    // The global listener settings (nothing is heard here).
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    // A sound source: its volume (0..1) and mute (nothing is heard here).
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
    }
}
