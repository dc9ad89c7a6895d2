// Stand-in for the Unity engine's message dispatch: finds a component's method by name (any access, base classes too) and calls it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class MessageSender
    {
        private const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), List<MethodInfo>> sCache = new Dictionary<(Type, string), List<MethodInfo>>();

        private static List<MethodInfo> Methods(Type type, string name)
        {
            (Type, string) key = (type, name);
            List<MethodInfo> list;
            lock (sCache)
            {
                if (sCache.TryGetValue(key, out list))
                {
                    return list;
                }
            }
            list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kFlags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        bool hidden = false;
                        foreach (MethodInfo seen in list)
                        {
                            if (seen.GetParameters().Length == m.GetParameters().Length && seen.GetBaseDefinition() == m.GetBaseDefinition())
                            {
                                hidden = true;
                            }
                        }
                        if (!hidden)
                        {
                            list.Add(m);
                        }
                    }
                }
            }
            lock (sCache)
            {
                sCache[key] = list;
            }
            return list;
        }

        // With a value, a one-parameter method that takes it comes first; a method without parameters also answers.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo noArgs = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
                    {
                        return m;
                    }
                }
                else if (noArgs == null)
                {
                    noArgs = m;
                }
            }
            return noArgs;
        }

        internal static object Call(object target, MethodInfo method, object value)
        {
            object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // Lifecycle messages take no arguments.
        internal static object CallLifecycle(Component target, string name)
        {
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                if (m.GetParameters().Length == 0)
                {
                    return Call(target, m, null);
                }
            }
            return null;
        }

        // Sends to every component of the object that has the method; true when one had it.
        internal static bool Send(GameObject go, string name, object value)
        {
            // Unity does not send messages to inactive game objects. This stub never checks
            // whether the object is active, so components on an inactive object still receive the
            // call.
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(c.GetType(), name, value);
                if (m != null)
                {
                    received = true;
                    Call(c, m, value);
                }
            }
            return received;
        }
    }
}
