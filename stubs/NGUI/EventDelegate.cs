// Stand-in for the NGUI UI kit: event delegates (a callback, or a method named on a target). Not NGUI's code.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    private readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    // Runs the callback, or the parameterless method of that name on the target (public or not).
    public void Execute()
    {
        if (callback != null) { callback(); return; }
        if (!target || string.IsNullOrEmpty(methodName)) return;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (m != null) m.Invoke(target, null);
        else Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d?.Execute();
    }
}
