// Stand-in for the Unity engine's rendering, animation and sound: no renderer and no sound, but
// sprites, colours, the Animator's states and parameters and the AudioSource's playing are recorded
// as the engine keeps them. What an animation clip would do to objects is content: the host's
// prefab lists it in the Animator's stateEffects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class Sprite : Object
    {
    }
    public enum SpriteAlignment { Custom }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string n, float v) { floats[n] = v; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
        public int sortingLayerID;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>The active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllActive())
                    if (go.tag == "MainCamera") { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }

    /// <summary>What a clip does while its state plays: turns a component on for some seconds.</summary>
    [Serializable]
    public class AnimatorStateEffect
    {
        public string statePrefix;
        public Behaviour target;
        public float seconds = 0.3f;
    }

    public class Animator : MonoBehaviour
    {
        /// <summary>The state last played and the parameters last set, as recorded.</summary>
        public string currentState = "";
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public List<AnimatorStateEffect> stateEffects = new List<AnimatorStateEffect>();
        AnimatorStateEffect running;
        float runningLeft;

        public void Play(string state) { Play(state, -1, 0); }
        public void Play(string state, int layer) { Play(state, layer, 0); }
        public void Play(string state, int layer, float normalizedTime)
        {
            currentState = state;
            StartEffect(state);
        }
        /// <summary>A state reached by Play or by a trigger runs its clip's effect.</summary>
        void StartEffect(string state)
        {
            StopEffect();
            foreach (AnimatorStateEffect e in stateEffects)
                if (e.target != null && state.StartsWith(e.statePrefix))
                {
                    running = e; runningLeft = e.seconds;
                    e.target.enabled = true;
                    break;
                }
        }
        void StopEffect()
        {
            if (running != null && running.target != null) running.target.enabled = false;
            running = null;
        }
        void Update()
        {
            if (running == null) return;
            runningLeft -= Time.deltaTime;
            if (runningLeft <= 0) StopEffect();
        }
        void OnDisable() { StopEffect(); }
        public void SetFloat(string n, float v) { floats[n] = v; }
        public void SetBool(string n, bool v) { bools[n] = v; }
        public void SetTrigger(string n) { triggers.Add(n); StartEffect(n); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip played, as recorded.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; if (clip != null) played.Add(clip); }
        public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c); }
    }

    public class ParticleSystem : Component
    {
        public struct EmitParams { }
        /// <summary>The particles emitted, as recorded.</summary>
        public int emitted;
        public void Emit(EmitParams p, int count) { emitted += count; }
    }
    public struct ParticleCollisionEvent { }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Color contentColor = Color.white;
        public static Matrix4x4 matrix;
        public static void DrawTexture(Rect r, Texture t) { }
    }
    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }
}
