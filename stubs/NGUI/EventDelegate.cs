// Stand-in for the NGUI UI kit: event delegates (a callback). Not NGUI's code.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() => callback?.Invoke();

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d?.Execute();
    }
}
