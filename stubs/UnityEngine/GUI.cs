// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI and the legacy GUIText - nothing is drawn; a button
// answers true once after the host presses it (stand-in only: GUI.PressButton); GUIText shows in the dump. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

    public class GUIText : Behaviour, IScreenText
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Vector2 pixelOffset { get; set; }
        public string ScreenText => text;
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    public static class GUI
    {
        static readonly HashSet<string> pressed = new HashSet<string>();
        /// <summary>Stand-in only: the next GUI/GUILayout button with this text answers true once.</summary>
        public static void PressButton(string text) { pressed.Add(text ?? ""); }
        internal static bool Pressed(string text) => pressed.Remove(text ?? "");
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void Label(Rect r, string text) { }
        public static bool Button(Rect r, string text) => Pressed(text);
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption option = new GUILayoutOption();
        public static GUILayoutOption Width(float w) => option;
        public static GUILayoutOption Height(float h) => option;
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Pressed(text);
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
    }
}
