// Stand-in for the Unity engine (not Unity): the built-in components, assets and services the scripts
// call. Nothing is drawn, animated or heard: animators keep their parameters, sound sources list what
// they were asked to play, and the navigation agent walks straight at its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspectorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeFieldAttribute : Attribute { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip asked for, in order (the host's record; nothing is heard).</summary>
        [NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Play sets isPlaying, and nothing in this stub clears it, while Unity's turns false when
        /// the clip ends. Both methods here only append to played.
        /// </summary>
        public void Play() { isPlaying = true; played.Add(clip); }
        public void PlayOneShot(AudioClip shot) { played.Add(shot); }
        /// <summary>
        /// This stub only logs the clip and point, while Unity plays the clip through a temporary
        /// audio source at that position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip shot, Vector3 position) { Debug.Log("Sound " + shot + " at " + position); }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>A trigger reads as a true bool.</summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void Rebind() { parameters.Clear(); }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 destination;
        bool hasDestination;

        /// <summary>
        /// This stub accepts any target and returns true with no navigation mesh involved, and
        /// Update then moves the agent in a straight line.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        /// <summary>The straight distance left, 0 before any destination.</summary>
        public float remainingDistance
        {
            get { return hasDestination ? Vector3.Distance(transform.position, destination) : 0f; }
        }

        void Update()
        {
            float left = remainingDistance;
            if (left > stoppingDistance)
                transform.position += (destination - transform.position).normalized * Math.Min(speed * Time.deltaTime, left);
        }
    }

    public class ParticleSystem : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly ContactPoint[] contacts;
        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the object tagged "MainCamera".</summary>
        public static Camera main
        {
            get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
    }

    public static class Application
    {
        /// <summary>The scene the host last built, or the last load that finished.</summary>
        public static string loadedLevelName { get; internal set; }
    }

    /// <summary>An in-memory store with Unity's defaults.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The progress rises each frame to 0.9, then the load completes.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName); }
    }
}
