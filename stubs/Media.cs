// Stand-in for the Unity engine's assets, animation, audio, particles, rendering and camera, so
// the game's scripts run on .NET here. Not the engine's code: nothing is drawn or heard; each
// member keeps the state that the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
        }
    }

    public sealed class RuntimeAnimatorController : Object
    {
        public readonly AnimationClip[] animationClips;

        public RuntimeAnimatorController(string name, params AnimationClip[] clips)
        {
            this.name = name;
            animationClips = clips;
        }
    }

    /// <summary>Play and CrossFade set the playing clip; clip is the default clip.</summary>
    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;

        public string playing { get; private set; }

        public void Play(string animation) { playing = animation; }

        public void CrossFade(string animation) { Play(animation); }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>Bools, speed and the state that Play names; a state's clip is the controller's clip of that name.</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public float speed = 1f;

        public string state { get; private set; }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value && ClipOf(name) != null) state = name;
        }

        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }

        public void Play(string stateName) { state = stateName; }

        AnimationClip ClipOf(string name)
        {
            return runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == name);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clip = (state == null ? null : ClipOf(state)) ?? runtimeAnimatorController?.animationClips.FirstOrDefault();
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool mute;

        /// <summary>Nothing is heard here.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren) { isPlaying = true; }

        public void Stop(bool withChildren) { isPlaying = false; }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set
            {
                if (sharedMaterials.Length == 0) sharedMaterials = new Material[1];
                sharedMaterials[0] = value;
            }
        }

        /// <summary>Reading it gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (ownMaterial == null && sharedMaterial != null) sharedMaterial = ownMaterial = new Material(sharedMaterial);
                return ownMaterial;
            }
            set { sharedMaterial = ownMaterial = value; }
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>A ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
