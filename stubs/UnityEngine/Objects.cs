// Stand-in for UnityEngine, the engine that hosts the game's scripts: objects, components and
// their state, without rendering. Only what the scripts and the player call is here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The first component of that type on an active object, in scene order.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in SceneRuntime.objects)
            {
                if (gameObject.activeSelf && gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }

            return null;
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in SceneRuntime.objects)
            {
                if (includeInactive || gameObject.activeSelf)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }

            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneRuntime.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// The first activation wakes the behaviours added while the object was inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                foreach (Component component in components.ToArray())
                {
                    SceneRuntime.Wake(component);
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    return match;
                }
            }

            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds first what RequireComponent names, gives the serialized fields Unity's defaults and
        /// wakes the component when the object is active.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Exists(c => require.type.IsInstanceOfType(c)))
                {
                    AddComponent(require.type);
                }
            }

            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            SceneRuntime.InitializeSerializedFields(component);
            components.Add(component);
            if (active)
            {
                SceneRuntime.Wake(component);
            }

            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    /// <summary>
    /// Objects have no parents here, so position and localPosition are one value and no
    /// transform has children.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            SceneRuntime.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            SceneRuntime.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// A blank placeholder: there is no art here.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 position;

        public void MovePosition(Vector3 position)
        {
            this.position = position;
        }
    }

    public class Animator : Behaviour
    {
    }

    /// <summary>
    /// Particles are only drawn, so there is nothing to simulate here.
    /// </summary>
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
