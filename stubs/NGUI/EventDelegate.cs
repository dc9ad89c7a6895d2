// Stand-in for NGUI's EventDelegate: a callback, or a method named on a MonoBehaviour.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;
    private MonoBehaviour mTarget;
    private string mMethodName;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }

        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }

        // Only an instance method without parameters is found here, while NGUI's EventDelegate
        // also calls methods that take parameters.
        MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (method == null)
        {
            return false;
        }

        method.Invoke(mTarget, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }

        // A callback may change the list, so it runs over a copy.
        EventDelegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; i++)
        {
            if (copy[i] != null)
            {
                copy[i].Execute();
            }
        }
    }
}
