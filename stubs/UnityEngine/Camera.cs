// Stand-in for the Unity engine (UnityEngine): Camera (a plain perspective/orthographic projection on the screen size),
// RenderSettings, Gizmos - settings are kept, nothing is drawn. Not Unity's code.
using System;

namespace UnityEngine
{

    public class Camera : Behaviour
    {
        float? aspectSet;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        int ScreenW => targetTexture != null ? targetTexture.width : Screen.width;
        int ScreenH => targetTexture != null ? targetTexture.height : Screen.height;
        public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * ScreenW, r.y * ScreenH, r.width * ScreenW, r.height * ScreenH); } set { rect = new Rect(value.x / ScreenW, value.y / ScreenH, value.width / ScreenW, value.height / ScreenH); } }
        public float aspect { get { return aspectSet ?? (pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f); } set { aspectSet = value; } }

        // half extents of the view at distance z along the camera's forward
        Vector2 Half(float z) { float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z; return new Vector2(h * aspect, h); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(Math.Abs(d.z) < 1e-6f ? 1e-6f : d.z);
            if (!orthographic && d.z < 0) h = -h;   // behind the camera the image flips, as a projection does
            return new Vector3(0.5f + d.x / (2 * h.x), 0.5f + d.y / (2 * h.y), d.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h.x, (v.y - 0.5f) * 2 * h.y, v.z);
        }
        public void Render() { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog { get; set; }
        public static float fogDensity { get; set; } = 0.01f;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
