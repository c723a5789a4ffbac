// Stand-in for the Unity engine: small leftovers (GUIContent, TextEditor with the clipboard kept in
// memory, Profiler).
namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
    }

    public class TextEditor
    {
        public static string clipboard { get; set; } = "";

        public GUIContent content { get; set; } = new GUIContent();

        public string text
        {
            get { return content.text; }
            set { content.text = value; }
        }

        public void OnFocus()
        {
        }

        public void SelectAll()
        {
        }

        public void Copy()
        {
            clipboard = text;
        }

        public void Paste()
        {
            text = clipboard;
        }
    }

}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled { get; set; }

        public static void BeginSample(string name)
        {
        }

        public static void EndSample()
        {
        }

        public static long GetTotalAllocatedMemoryLong()
        {
            return System.GC.GetTotalMemory(false);
        }
    }
}
