// Stand-in for the Unity engine (not rebuilt): Debug, which appends to the log file named by the
// UNITY_LOG setting (default: the PlayerPrefs file + ".log"); thread-safe, never stdout.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();
        static StreamWriter s_Writer;

        static void Write(string text)
        {
            lock (s_Lock)
            {
                // An IOException while opening or writing is swallowed, so that message is lost
                // without notice.
                try
                {
                    if (s_Writer == null)
                    {
                        string path = Environment.GetEnvironmentVariable("UNITY_LOG");
                        if (string.IsNullOrEmpty(path))
                        {
                            string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                            path = (string.IsNullOrEmpty(prefs) ? "PlayerPrefs.txt" : prefs) + ".log";
                        }
                        FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                        s_Writer = new StreamWriter(stream, new UTF8Encoding(false));
                    }
                    s_Writer.WriteLine(text);
                    s_Writer.Flush();
                }
                catch (IOException)
                {
                }
            }
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Write(Text(message));
        }

        public static void LogError(object message)
        {
            // Unity tags errors with a log type rather than a text prefix; in this file the
            // "Error: " prefix is the only mark.
            Write("Error: " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
