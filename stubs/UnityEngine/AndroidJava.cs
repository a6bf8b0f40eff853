// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (engine, plain stand-in): no Java here; calls are logged and answer a stand-in Java object, null or default.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        /// <summary>
        /// The class name is kept and args are ignored, so no Java object is built, unlike Unity on
        /// Android, which constructs the Java object with these arguments.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        T Answer<T>(string member)
        {
            T answer = default(T);
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                answer = (T)(object)new AndroidJavaObject(className + "." + member);
            }
            Debug.Log("Android " + className + "." + member + ": no Java runtime here, answers " + (answer == null ? "null" : answer.ToString()));
            return answer;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName + "()");
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>(methodName + "()");
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName + "()");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Answer<object>(methodName + "()");
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
