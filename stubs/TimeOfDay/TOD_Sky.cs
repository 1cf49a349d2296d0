// Stand-in for the Time of Day sky package: the sky (the date, time and place it keeps; nothing is drawn). Not the package's code.
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
    private static TOD_Sky instance;

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_WorldParameters World = new TOD_WorldParameters();

    // The sky of the scene; a scene without one gets one made on first ask, as a level scene carries it.
    public static TOD_Sky Instance
    {
        get
        {
            if (!instance) instance = new GameObject("TOD_Sky").AddComponent<TOD_Sky>();
            return instance;
        }
    }

    protected virtual void Awake() { if (!instance) instance = this; }
    protected virtual void OnDestroy() { if (instance == this) instance = null; }
}
