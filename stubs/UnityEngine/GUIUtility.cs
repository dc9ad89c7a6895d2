// Stand-in for the Unity engine's GUIUtility: the clipboard is kept in the process.
namespace UnityEngine
{
    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
