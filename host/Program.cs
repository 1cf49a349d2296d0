// The start: does the engine's part for the game's scripts (README: Start). It registers the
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
        SceneManager.Register("level1", typeof(Level_FastLand));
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
                Type type = typeof(Master).Assembly.GetType(name) ?? typeof(Master).Assembly.GetType("UnityEngine." + name);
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
                case "click": Click(w[1], w.Skip(2).ToArray()); EngineLoop.Frame(); break;
                case "send": GameObject.Find(w[1]).SendMessage(w[2], Num(w[3])); EngineLoop.Frame(); break;
                case "move": GameObject.Find(w[1]).transform.position = new Vector3(Num(w[2]), Num(w[3]), Num(w[4])); break;
                case "set": Inspect(w[1], w[2], w[3]); EngineLoop.Frame(); break;
                case "print": Inspect(w[1], w[2], null); break;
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
    // name on the active view or another active script, then on a script that is not showing (the
    // menu's views first), as the scene's button wiring does; trailing optional parameters take their
    // defaults (an airport argument by its ident).
    static void Click(string name, string[] args)
    {
        GameObject button = GameObject.Find(name);
        if (button != null && button.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null))
        {
            button.SendMessage("OnClick");
            return;
        }
        MenuView active = MenuMaster.instance != null ? MenuMaster.instance.ActiveMenuView : null;
        MonoBehaviour[] live = new MonoBehaviour[] { active }.Concat(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            .Where(s => s != null && s.gameObject.activeInHierarchy).ToArray();
        var hidden = new Transform[] { MenuMaster.instance != null ? MenuMaster.instance.transform : null }
            .Concat(live.Select(s => s.transform.root)).Where(t => t != null)
            .SelectMany(t => t.GetComponentsInChildren<MonoBehaviour>(true));
        MonoBehaviour view = null;
        MethodInfo method = null;
        foreach (MonoBehaviour s in live.Concat(hidden))
        {
            method = s.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.DeclaringType.Namespace != "UnityEngine"
                && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
            if (method != null) { view = s; break; }
        }
        if (method == null) { Console.WriteLine("no button " + name); return; }
        object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Value(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(view, values);
        if (method.ReturnType != typeof(void)) Console.WriteLine(name + ": " + (result ?? "null"));
    }

    // A typed word as a value of that type: an airport by its ident, else a number, `true` or a text.
    static object Value(string text, Type type) =>
        type == typeof(RW_Airport) ? RW_Main.getAirport(text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);

    // The inspector: a member (a dotted path, public, private or static) of a component on the object named so.
    // `print` shows it; `set` gives it a value, `none` or the object named so (its component of the member's type;
    // an array holds that one).
    static void Inspect(string name, string path, string text)
    {
        GameObject go = GameObject.Find(name);
        foreach (Component c in go == null ? new Component[0] : go.GetComponents<Component>())
        {
            object owner = c;
            MemberInfo member = null;
            foreach (string part in path.Split('.'))
            {
                if (member != null) owner = Get(member, owner);
                member = owner?.GetType().GetMember(part, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
                if (member == null) break;
            }
            if (member == null) continue;
            if (text == null)
            {
                Console.WriteLine(name + " " + path + ": " + Get(member, owner));
                return;
            }
            FieldInfo field = member as FieldInfo;
            PropertyInfo property = member as PropertyInfo;
            Type type = field?.FieldType ?? property.PropertyType;
            Type one = type.IsArray ? type.GetElementType() : type;
            GameObject other = text == "none" ? null : GameObject.Find(text);
            object value = text == "none" ? null : other == null ? Value(text, one)
                : one == typeof(GameObject) ? other : (object)other.GetComponent(one);
            if (type.IsArray && value != null)   // an array gets the one element
            {
                Array array = Array.CreateInstance(one, 1);
                array.SetValue(value, 0);
                value = array;
            }
            if (field != null) field.SetValue(owner, value);
            else property.SetValue(owner, value);
            return;
        }
        Console.WriteLine("no " + path + " on " + name);
    }

    static object Get(MemberInfo member, object owner) => member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);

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
