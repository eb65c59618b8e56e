// Stands in for the Unity engine: a plain replacement with only the members that the scripts in
// src/ and the example in play/ call. PlayerLoop.cs beside it runs the scene as Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference is false here. Unity's operator is also false for a destroyed
        /// object, and Destroy here leaves references untouched.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null;

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.Shown().OfType<T>().FirstOrDefault();
        }

        public static void Destroy(Object obj, float t)
        {
            // Only a GameObject is taken off the object list, after t seconds of scaled time. A
            // component passed here stays, whereas Unity destroys it.
            PlayerLoop.After(t, () => PlayerLoop.objects.Remove(obj as GameObject));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => active;

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public bool CompareTag(string value) => tag == value;

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every component; a hidden object
        /// gets no message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently here, while Unity's SendMessage
            // logs an error when nothing receives it.
            if (active)
            {
                foreach (Component component in components.ToList())
                {
                    PlayerLoop.Send(component, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine to its first yield; a WaitForSeconds resumes it after that many
        /// seconds of scaled time, anything else on the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                PlayerLoop.After(wait != null ? wait.seconds : 0f, () => StartCoroutine(routine));
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.After(time, () => PlayerLoop.Send(this, methodName, null));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        /// <summary>
        /// Adds to the stored angles without wrapping, so 400 stays 400; Unity's eulerAngles come
        /// back within 0 to 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: a clip that would play is printed.
    /// </summary>
    public class AudioSource : Component
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Saved values, kept for the whole run.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only and lost when the process ends, unlike Unity, which writes
        /// PlayerPrefs to disk.
        /// </summary>
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    /// <summary>
    /// There is no device: an address that would open is printed.
    /// </summary>
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }

    public static class Random
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene's objects, invokes and coroutines end at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.loading = sceneName;
        }
    }
}
