// Stand-in for Unity's Shader (engine, plain stand-in: a shader is its name).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();

        public bool isSupported { get { return true; } }

        public static Shader Find(string name)
        {
            Shader shader;
            if (!loaded.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                loaded[name] = shader;
            }
            return shader;
        }
    }
}
