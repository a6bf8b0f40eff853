// Stand-in for NGUI's EventDelegate (UI library, small working replacement).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return false;
        }
        MethodInfo method = FindMethod(target.GetType(), methodName);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            return false;
        }
        // Every parameter gets only its default or a zeroed value here, while NGUI's EventDelegate
        // passes the values stored in its parameters.
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            if (parameters[i].HasDefaultValue)
            {
                args[i] = parameters[i].DefaultValue;
            }
            else if (type.IsValueType)
            {
                args[i] = Activator.CreateInstance(type);
            }
        }
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    /// <summary>
    /// There is no oneShot flag in this stub, so no entry is ever removed after it runs, unlike
    /// NGUI, which drops oneShot entries from the list once they have run.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // A handler may clear or refill the list it was called from; the new entries wait for the next event.
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && (best == null || m.GetParameters().Length < best.GetParameters().Length))
                {
                    best = m;
                }
            }
            if (best != null)
            {
                return best;
            }
        }
        return null;
    }
}
