// Stand-in for Unity's object copying and scene fields (engine, plain stand-in): Instantiate as a deep copy, and unset inspector fields filled with blank objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        static bool IsEngineType(Type t)
        {
            return t.Assembly == engine;
        }

        // Fields that a scene or prefab keeps: the serialized ones of a game script, every field of a stand-in type.
        static IEnumerable<FieldInfo> KeptFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (IsEngineType(t) || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))))
                    {
                        yield return f;
                    }
                }
            }
        }

        public static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Copy(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(sourceGo, map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    Copy(pair.Key, pair.Value, map);
                }
            }
            clone.transform.localScale = sourceGo.transform.localScale;
            clone.transform.localRotation = sourceGo.transform.localRotation;
            clone.transform.localPosition = sourceGo.transform.localPosition;
            if (parent != null)
            {
                clone.transform.SetParent(parent, position.HasValue);
            }
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            clone.activeSelfValue = sourceGo.activeSelf;
            if (clone.activeInHierarchy)
            {
                Engine.Activate(clone);
            }
            return map[original] as Object;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = false;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.LiveComponents)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
                Engine.AddCloned(cc);
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)cc).enabledValue = b.enabledValue;
                }
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
                childCopy.activeSelfValue = child.gameObject.activeSelf;
            }
            return copy;
        }

        static void Copy(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in KeptFields(source.GetType()))
            {
                object v = f.GetValue(source);
                if (Keeps(f.FieldType, f.DeclaringType))
                {
                    f.SetValue(target, Remap(v, map));
                }
            }
        }

        // What a copy carries: values, strings, objects, lists and arrays of them, and plain serializable classes.
        static bool Keeps(Type t, Type owner)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return Keeps(t.GetElementType(), owner);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Keeps(t.GetGenericArguments()[0], owner);
            }
            return t.IsClass && !t.IsAbstract && (t.IsSerializable || IsEngineType(t)) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            // A null plain class field stays null in the copy, whereas Unity's serializer gives
            // such a field a new default instance.
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            object mapped;
            if (map.TryGetValue(v, out mapped))
            {
                return mapped;
            }
            if (v is Object)
            {
                return v;
            }
            Array array = v as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = v as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            object plain = Activator.CreateInstance(v.GetType(), true);
            // Entering the object in the map means two fields that shared it also share one copy;
            // Unity's serializer gives each field its own.
            map[v] = plain;
            Copy(v, plain, map);
            return plain;
        }

        // A scene supplies its scripts' engine and UI fields; one it leaves unset gets a blank object of that type,
        // a child named after the field. The game's own classes are never filled this way; lists and arrays stay empty.
        public static void FillFields(Component c)
        {
            if (c.destroyed || IsEngineType(c.GetType()))
            {
                return;
            }
            foreach (FieldInfo f in KeptFields(c.GetType()))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                Type t = f.FieldType;
                object value = null;
                if (t.IsArray)
                {
                    value = Array.CreateInstance(t.GetElementType(), 0);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    value = Activator.CreateInstance(t);
                }
                else if (IsEngineType(t) && (t == typeof(GameObject) || t == typeof(Transform) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)))
                {
                    // Unity leaves an unset object reference null and adds no children; the blank
                    // child objects made here exist only in this stub.
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(c.transform, false);
                    value = t == typeof(GameObject) ? child : t == typeof(Transform) ? (object)child.transform : child.AddComponent(t);
                }
                else if (IsEngineType(t) && typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    Object blank = (Object)Activator.CreateInstance(t);
                    blank.name = f.Name;
                    value = blank;
                }
                if (value != null)
                {
                    f.SetValue(c, value);
                }
            }
        }
    }
}
