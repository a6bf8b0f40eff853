// Stand-in for Stan's Assets' singleton base (plain stand-in): one lasting instance on its own GameObject, made on first use.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        static Singleton()
        {
            Engine.OnReset += () => instance = null;
        }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}
