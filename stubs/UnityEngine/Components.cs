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

        /// <summary>
        /// Only one material is held, so this array is empty or has one element, while Unity gives
        /// every material slot of the renderer.
        /// </summary>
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

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>
        /// Play and Stop have empty bodies here, while Unity starts and stops the particle
        /// simulation.
        /// </summary>
        public void Play() { }

        public void Stop() { }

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

        /// <summary>
        /// Nothing ever finishes a clip here, so this stays true after Play until Pause or Stop,
        /// while Unity turns false when a clip that does not loop reaches its end.
        /// </summary>
        public bool isPlaying { get { return playing && clip != null; } }

        public void Play() { playing = true; }

        /// <summary>
        /// The delay is ignored and playback counts as started at once, while Unity starts the clip
        /// after delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) { playing = true; }

        /// <summary>
        /// This has an empty body, while Unity plays the clip once, scaled by volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Pause() { playing = false; }

        public void UnPause() { playing = true; }

        public void Stop() { playing = false; }
    }

    // no clips headless: never playing
    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
