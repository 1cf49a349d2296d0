// The start: does the engine's part for the game's scripts (see design.md). It registers the
// scenes, loads one, runs frames and reads typed commands from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main(string[] args)
    {
        SceneManager.Register("menu", typeof(MenuMasterMenu));
        SceneManager.Register("intro", typeof(IntroScene));
        string scene = args.Length > 0 ? args[0] : "menu";
        // A mission scene started on its own gets its mission, as the Campaign view gives it.
        if (scene.StartsWith("EL_Mission") && scene.Length == 14)
            Master.currentPlayBox = PlayBox.GetMission(MissionSummary.getMission(int.Parse(scene.Substring(10, 2)), int.Parse(scene.Substring(12, 2))));
        SceneManager.LoadScene(scene);
        // Each argument is a scene object: its components joined by '+', on a blank copy of its prefab
        // (missing here), whose parts are made on first ask.
        foreach (string arg in args.Skip(1))
        {
            string[] names = arg.Split('+');
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(names[0]));
            go.name = names[0];
            foreach (string name in names)
            {
                Type type = typeof(Master).Assembly.GetType(name);
                if (type == null) Console.WriteLine("no component " + name);
                else go.AddComponent(type);
            }
        }
        EngineLoop.Frame();
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            switch (w[0])
            {
                case "frames": EngineLoop.Run(int.Parse(w[1])); break;
                case "key": Input.TapKey(Key(w[1])); EngineLoop.Run(2); break;
                case "hold": Input.SetKey(Key(w[1]), true); break;
                case "release": Input.SetKey(Key(w[1]), false); break;
                case "axis": Input.SetAxis(w[1], Num(w[2])); break;
                case "click": Click(w[1], w.Length > 2 ? w[2] : null); EngineLoop.Frame(); break;
                case "send": GameObject.Find(w[1]).SendMessage(w[2], Num(w[3])); EngineLoop.Frame(); break;
                case "move": GameObject.Find(w[1]).transform.position = new Vector3(Num(w[2]), Num(w[3]), Num(w[4])); break;
                case "gui": GUI.PressButton(line.Substring(4)); EngineLoop.Frame(); break;
                case "slide": Slide(w[1], Num(w[2])); EngineLoop.Frame(); break;
                case "dump": EngineLoop.Dump(Console.Out); break;
                case "prefs": PlayerPrefs.Save(); Console.Write(File.ReadAllText(Path.Combine(Application.persistentDataPath, "prefs.txt"))); break;
                case "quit": return 0;
                default: Console.WriteLine("unknown command " + w[0]); break;
            }
        }
        if (!EngineLoop.QuitRequested) EngineLoop.Run(10);
        return 0;
    }

    static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

    static float Num(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    // A button: OnClick to the active object named so that has one, else the public method of that
    // name on the active view or another active script, as the scene's button wiring does.
    static void Click(string name, string arg)
    {
        GameObject button = GameObject.Find(name);
        if (button != null && button.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null))
        {
            button.SendMessage("OnClick");
            return;
        }
        MenuView active = MenuMaster.instance != null ? MenuMaster.instance.ActiveMenuView : null;
        // The active view first, then any active script with a public method of that name.
        var scripts = new MonoBehaviour[] { active }.Concat(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>());
        MonoBehaviour view = null;
        MethodInfo method = null;
        foreach (MonoBehaviour s in scripts.Where(s => s != null && s.gameObject.activeInHierarchy))
        {
            method = s.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.DeclaringType.Namespace != "UnityEngine" && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (method != null) { view = s; break; }
        }
        if (method == null) { Console.WriteLine("no button " + name); return; }
        object[] values = arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
        method.Invoke(view, values);
    }

    // The intro scene (logo, then the menu) is not among the scripts: it goes straight to the menu.
    class IntroScene : MonoBehaviour
    {
        void Start() => SceneManager.LoadScene("menu");
    }

    static void Slide(string name, float value)
    {
        GameObject go = GameObject.Find(name);
        UISlider slider = go == null ? null : go.GetComponent<UISlider>();
        if (slider == null) Console.WriteLine("no slider " + name);
        else slider.value = value;
    }
}
