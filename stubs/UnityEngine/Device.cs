// Stand-in for the Unity engine (not rebuilt): input, screen, system info and the clipboard
// (TextEditor, GUIUtility), plus the UnityEngine.Analytics namespace the scripts import.
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return PlayerHost.MousePosition; }
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        /// <summary>Stable for a player: a hex hash of its PlayerPrefs file's full path.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    StringBuilder hex = new StringBuilder();
                    foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(PlayerPrefs.FilePath)))
                    {
                        hex.Append(b.ToString("x2"));
                    }
                    return hex.ToString();
                }
            }
        }
    }

    public class GUIUtility
    {
        /// <summary>The clipboard (in memory).</summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class TextEditor
    {
        public string text { get; set; } = "";

        public void SelectAll()
        {
        }

        public void Copy()
        {
            GUIUtility.systemCopyBuffer = text;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
    }
}
