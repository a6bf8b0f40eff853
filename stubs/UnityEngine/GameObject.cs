// Stand-in for Unity's GameObject (engine, plain stand-in): components, active state, names, Find and SendMessage.
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        internal bool activeSelfValue = true;
        Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Engine.Building ? Engine.BuildingScene : Engine.ActiveSceneData)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, SceneData scene)
        {
            this.name = name;
            sceneData = scene;
            transformValue = new Transform();
            transformValue.go = this;
            components.Add(transformValue);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene
        {
            get { return new Scene(transform.root.gameObject.sceneData); }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue)
                {
                    return false;
                }
                Transform p = transform.parent;
                return p == null ? !IsAsset : p.gameObject.activeInHierarchy;
            }
        }

        internal bool IsAsset
        {
            get { return transform.root.gameObject.sceneData == null; }
        }

        public void SetActive(bool value)
        {
            if (destroyed || value == activeSelfValue)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool nowActive = activeInHierarchy;
            if (!wasActive && nowActive)
            {
                Engine.Activate(this);
            }
            else if (wasActive && !nowActive)
            {
                Engine.Deactivate(this);
            }
        }

        public bool CompareTag(string value)
        {
            // In Unity, a tag that is not defined in the project makes CompareTag throw, but this
            // stub just compares the strings and returns false.
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        internal IEnumerable<Component> LiveComponents
        {
            get { return components.Where(c => !c.destroyed); }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return LiveComponents.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public Component GetComponent(string type)
        {
            return LiveComponents.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T[] GetComponents<T>()
        {
            return LiveComponents.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public Component GetComponentInChildren(Type type)
        {
            // Unlike Unity, whose GetComponentInChildren(Type) skips inactive objects by default,
            // this overload passes false where the generic version passes !includeInactive, so
            // inactive children are also searched.
            return Engine.Subtree(this, false).SelectMany(g => g.LiveComponents).FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Engine.Subtree(this, !includeInactive).SelectMany(g => g.LiveComponents).OfType<T>().ToArray();
        }

        /// <summary>
        /// Unity's GetComponentInParent&lt;T&gt;() by default looks only on active objects, but
        /// this stub walks every ancestor without checking active state.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour mb in LiveComponents.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.CallMessage(mb, methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
            {
                if (go.name != path[path.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                bool ok = true;
                for (int i = path.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == path[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }

    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
