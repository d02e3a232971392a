// Replacement for the UniClipboard plug-in (native clipboard access): SetText puts the text on
// GUIUtility.systemCopyBuffer, the same clipboard TextEditor.Copy writes.
using UnityEngine;

public static class UniClipboard
{
    public static void SetText(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }
}
