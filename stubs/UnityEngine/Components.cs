// Stand-in for the Unity engine: cameras, physics raycasts, rendering, animation, sound and particles
// as plain state (nothing is drawn or heard).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return (Camera)Player.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .SelectMany(g => g.components).FirstOrDefault(c => c is Camera && ((Camera)c).enabled);
            }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }
        float HalfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, 0), r * Vector3.forward);
            // The perspective ray starts at the camera's own position, while Unity's starts on the
            // near clip plane.
            return new Ray(transform.position, r * new Vector3(nx * HalfHeight * Aspect, ny * HalfHeight, 1));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float sx = orthographic ? orthographicSize * Aspect : p.z * HalfHeight * Aspect;
            float sy = orthographic ? orthographicSize : p.z * HalfHeight;
            return new Vector3((p.x / sx + 1) / 2, (p.y / sy + 1) / 2, p.z);
        }
    }

    /// <summary>An axis-aligned box around its transform, for Physics.Raycast.</summary>
    public class BoxCollider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider that the ray meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            // Only BoxCollider components are tested and no layer mask applies; Unity's Raycast
            // tests every collider type and by default skips the Ignore Raycast layer.
            foreach (BoxCollider b in Player.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                if (!b.enabled) continue;
                Vector3 s = b.transform.lossyScale;
                // The box ignores the transform's rotation, unlike Unity's BoxCollider, which
                // turns with its object.
                Vector3 c = b.transform.position + Vector3.Scale(b.center, s);
                Vector3 half = Vector3.Scale(b.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2;
                float near = float.MinValue, far = float.MaxValue;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                    float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                    float lo = (i == 0 ? c.x : i == 1 ? c.y : c.z) - (i == 0 ? half.x : i == 1 ? half.y : half.z);
                    float hi = lo + 2 * (i == 0 ? half.x : i == 1 ? half.y : half.z);
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (miss || near > far || near < 0 || near > distance || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { transform = b.transform };
            }
            return best < float.MaxValue;
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        public float speed = 1;
    }

    /// <summary>A clip plays for its length divided by its speed; isPlaying is true meanwhile.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        float endTime = -1;
        internal string playing;

        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) { Debug.LogError("Animation.AddClip: clip is null"); return; }
            states[newName] = new AnimationState { clip = clip };
        }

        public bool Play()
        {
            if (clip == null) return false;
            if (!states.ContainsKey(clip.name)) states[clip.name] = new AnimationState { clip = clip };
            return Play(clip.name);
        }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            playing = name;
            endTime = Time.time + s.clip.length / Math.Max(Math.Abs(s.speed), 1e-6f);
            return true;
        }

        public void Stop() { playing = null; endTime = -1; }

        /// <summary>
        /// isPlaying turns false after length / speed seconds whatever the wrap mode; in Unity a
        /// looping clip keeps playing until it is stopped.
        /// </summary>
        public bool isPlaying { get { return playing != null && Time.time < endTime; } }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, whereas Unity's turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            isPlaying = true;
            if (withChildren)
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = true;
        }
    }
}
