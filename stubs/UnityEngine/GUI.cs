// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI and the legacy GUIText - nothing is drawn; a button
// answers true once after the host presses it (stand-in only: GUI.PressButton); GUIText shows in the dump. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIText : Behaviour, IScreenText
    {
        public string text { get; set; } = "";
        public string ScreenText => text;
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    public static class GUI
    {
        static readonly HashSet<string> pressed = new HashSet<string>();
        /// <summary>Stand-in only: the next GUI/GUILayout button with this text answers true once.</summary>
        public static void PressButton(string text) { pressed.Add(text ?? ""); }
        internal static bool Pressed(string text) => pressed.Remove(text ?? "");
        public static void DrawTexture(Rect r, Texture image) { }
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption option = new GUILayoutOption();
        public static GUILayoutOption Width(float w) => option;
        public static GUILayoutOption Height(float h) => option;
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Pressed(text);
        public static void Space(float pixels) { }
    }
}
