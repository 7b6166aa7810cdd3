// Stand-in for NGUI's EventDelegate: one entry of an inspector event list (e.g. UIButton.onClick), calling a named
// no-argument method (public or not) on a target MonoBehaviour by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; } }
    public string methodName { get { return mMethodName; } set { mMethodName = value; } }

    public bool Execute()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            Debug.LogError("EventDelegate: no target or method name");
            return false;
        }
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            // Only no-argument methods match; NGUI's own EventDelegate can also pass parameters.
            MethodInfo m = t.GetMethod(mMethodName, flags, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
                return true;
            }
        }
        Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
        return false;
    }
}
