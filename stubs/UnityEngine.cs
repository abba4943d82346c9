// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt here: only the
// members that the scripts call, with Unity's meaning, and a few marked "host" that the example
// uses to build scenes, run frames and load scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();

        // A new object belongs to the current scene.
        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        // host: the scene files add the components.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the coroutine at once up to its first yield; SceneManager.Frame resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            SceneManager.Resume(routine);
        }

        // Removes the object: it is off and gone from the scene.
        public static void Destroy(GameObject obj)
        {
            obj.SetActive(false);
            SceneManager.objects.Remove(obj);
        }

        // Start and Update are private, so they are found by name.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // The frame's time times timeScale, set by SceneManager.Frame.
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class Application
    {
        // host: the example ends when the game quits.
        public static event Action quitting;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL \"" + url + "\"");
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            quitting?.Invoke();
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("PlayOneShot " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // host: the current scene's build index and objects, and what builds scene n.
        public static int buildIndex;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<int> build;
        static readonly List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();
        static double clock;

        // Drops the current scene with its behaviours and coroutines; the host builds scene n.
        public static void LoadScene(int sceneBuildIndex)
        {
            objects.Clear();
            routines.Clear();
            buildIndex = sceneBuildIndex;
            build(sceneBuildIndex);
        }

        // host: one frame of the given real seconds. Start runs once before a behaviour's first
        // Update; then coroutines whose wait is over in scaled time go on.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (GameObject obj in objects.ToArray())
            {
                MonoBehaviour behaviour = obj.GetComponent<MonoBehaviour>();
                if (behaviour == null || !obj.activeSelf || !objects.Contains(obj))
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                behaviour.Send("Update");
            }
            foreach (var waiting in routines.ToArray())
            {
                if (waiting.at <= clock && routines.Remove(waiting))
                {
                    Resume(waiting.routine);
                }
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }
}

// Both scripts import Unity's ads package and call nothing in it.
namespace UnityEngine.Advertisements
{
}
