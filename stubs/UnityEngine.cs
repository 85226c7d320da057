// Stand-in for the Unity engine (UnityEngine), the host that no registry serves: only the members
// that the game's scripts, the example host and the tests call. The host lays out each scene's
// objects when SceneManager asks and steps frames through PlayerLoop.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A missing object reads as false, as in Unity
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null);
        }
    }

    public class GameObject : Object
    {
        // The objects of the current scene, replaced when a scene loads
        internal static List<GameObject> all = new List<GameObject>();

        public string tag = "Untagged";
        public Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // Turning active runs OnEnable; turning inactive stops the scripts' coroutines
        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            if (value)
            {
                Enable();
                return;
            }
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                script.StopAllCoroutines();
            }
        }

        // Runs OnEnable on the enabled scripts, as when the object turns active or its scene loads
        internal void Enable()
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>().Where(s => s.enabled))
            {
                script.Invoke("OnEnable");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        // Calls the named method, private or public, on each script of this object
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                received |= script.Invoke(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + methodName + ": no receiver on " + name);
            }
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.active && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return all.FirstOrDefault(o => o.active && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        sealed class Routine
        {
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        internal bool started;
        readonly List<Routine> routines = new List<Routine>();

        // Runs at once up to the first yield, as in Unity
        public void StartCoroutine(IEnumerator routine)
        {
            Routine running = new Routine { body = routine };
            routines.Add(running);
            Step(running);
        }

        // The stand-in has no parents, so only this object hears the message
        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, null, options);
        }

        internal void StopAllCoroutines()
        {
            routines.Clear();
        }

        // Resumes the routines whose wait is over: yield null waits a frame, WaitForSeconds scaled time
        internal void Resume()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.frame < Time.frameCount && Time.time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
        }

        void Step(Routine routine)
        {
            bool more = false;
            Guard(() => more = routine.body.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = Time.frameCount;
            routine.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
        }

        // Calls a message method by name; false when the script has none
        internal bool Invoke(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            Guard(() => method.Invoke(this, arguments));
            return true;
        }

        // A script's exception is logged and the frame goes on, as in Unity
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception thrown = e is TargetInvocationException ? e.InnerException : e;
                Debug.Log(thrown.GetType().Name + ": " + thrown.Message);
            }
        }
    }

    // Host side of the stand-in: the host steps the engine one frame at a time
    public static class PlayerLoop
    {
        public static void Frame(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour script in Running())
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Invoke("Start");
                }
            }
            foreach (MonoBehaviour script in Running())
            {
                if (script.started)
                {
                    script.Invoke("Update");
                }
            }
            foreach (MonoBehaviour script in Running())
            {
                script.Resume();
            }
        }

        static MonoBehaviour[] Running()
        {
            return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToArray();
        }
    }

    public sealed class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
