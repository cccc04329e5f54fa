// Stand-in for Unity's rendering, animation, audio and particle components (Unity engine): nothing is drawn, played or
// simulated; the values set on them are kept and read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        bool instanced;

        internal override void OnCloned() { instanced = false; }

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return mat; }
            set { mat = value; instanced = false; }
        }

        // as in Unity, reading material gives this renderer its own copy of the shared one
        public Material material
        {
            get
            {
                if (!instanced) mat = new Material(mat ?? new Material(Shader.Find("Standard")) { name = "Default-Material" }) { name = (mat == null ? "Default-Material" : mat.name) + " (Instance)" };
                instanced = true;
                return mat;
            }
            set { mat = value; instanced = false; }
        }

        public Material[] sharedMaterials { get { return mat == null ? new Material[0] : new[] { mat }; } }

        public Material[] materials { get { return mat == null ? new Material[0] : new[] { material }; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        int particleLimit = 1000;

        public bool isPlaying { get; private set; }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public MainModule main { get { return new MainModule(this); } }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public int maxParticles
            {
                get { return system.particleLimit; }
                set { system.particleLimit = value; }
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying { get { return playing && clip != null; } }

        public void Play() { playing = true; }

        public void PlayDelayed(float delay) { playing = true; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Pause() { playing = false; }

        public void UnPause() { playing = true; }

        public void Stop() { playing = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() { return isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return state != null && (state == name || state.EndsWith("." + name)); }
    }

    // keeps its parameters; there are no animation clips or state machine assets headless
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;

        internal override void OnCloned() { parameters = new Dictionary<string, object>(parameters); }

        public float speed { get; set; } = 1f;

        public AnimatorUpdateMode updateMode { get; set; }

        T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return Get<bool>(name); }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public int GetInteger(string name) { return Get<int>(name); }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return Get<float>(name); }

        public void SetTrigger(string name) { parameters[name] = true; }

        public void Play(string stateName) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
