// Stand-in for the Unity engine: sound, animation, lights, rendering, camera and settings. No
// sound is played and nothing is drawn: each type keeps its values as plain state to read back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>A named blank placeholder for a sound.</summary>
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    /// <summary>A named blank placeholder for an image.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class Material : Object
    {
        public Color color = Color.white;
        [SerializeField] HashSet<string> keywords = new HashSet<string>();

        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; keywords = new HashSet<string>(source.keywords); }

        public void EnableKeyword(string k) => keywords.Add(k);
        public void DisableKeyword(string k) => keywords.Remove(k);
        public bool IsKeywordEnabled(string k) => keywords.Contains(k);
        internal override Object Copy() => new Material(this);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1, spatialBlend, maxDistance = 500;
        /// <summary>What it played last.</summary>
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        /// <summary>
        /// Only records the clip and ignores volumeScale, while Unity plays the clip scaled by that
        /// volume.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; }
        /// <summary>No sound plays here, so there is nothing to stop.</summary>
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state played last.</summary>
        public string state;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip played last.</summary>
        public string clip;
        /// <summary>
        /// Always returns true here, while Unity returns false when the named clip cannot be
        /// played.
        /// </summary>
        public bool Play(string animation) { clip = animation; return true; }
    }

    public class Light : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        /// <summary>
        /// Gives the shared material itself, while Unity's Renderer.material makes and returns a
        /// copy for this renderer on first use.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5;
        public bool orthographic;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy) { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color fogColor;
        public static Color ambientLight;
        public static float fogEndDistance = 300;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, while Unity's PlayerPrefs keep them on disk
        /// between sessions.
        /// </summary>
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out float v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    /// <summary>What this machine reports; it has no GPU.</summary>
    public static class SystemInfo
    {
        public static int processorCount => Environment.ProcessorCount;
        public static string graphicsDeviceName => "none (no GPU)";

        public static string processorType
        {
            get
            {
                try
                {
                    foreach (string line in File.ReadLines("/proc/cpuinfo"))
                        if (line.StartsWith("model name")) return line.Substring(line.IndexOf(':') + 1).Trim();
                }
                catch (IOException) { }
                return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
