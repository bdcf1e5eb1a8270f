/*
 * Collects debug strings into a static queue and shows them in a scrollable on-screen label, only
 * while GamePlayerConfig.GUIMyDebug is 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIDebugger : MonoBehaviour
{
    public static List<string> messageList;

    private static string s = string.Empty;
    /// <summary>
    /// Ignores calls while the debug flag is off, logs to the console and creates the queue on
    /// first use.
    /// </summary>
    public static void AddDebugString(string s)
    {
        if (GamePlayerConfig.GUIMyDebug != 1)
            return;
        Debug.Log(s);
        if (messageList == null) messageList = new List<string>();
        messageList.Add(s + "\n");
    }

    private Vector2 scrollPosition;
    void OnGUI()
    {
        if (messageList == null) return;
        if (GamePlayerConfig.GUIMyDebug != 1)
            return;
        if (GUI.Button(new Rect(50, 50, 50, 50), "Clear"))
            s = string.Empty;
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(400), GUILayout.Height(800));
        int i = 0;
        // i stays 0, so each pass moves the head message into s and removes it, emptying the queue
        // into the text that builds up; the Clear button empties only s.
        while (i < messageList.Count)
        {
            s += messageList[i];
            messageList.RemoveAt(i);
        }
        GUILayout.Label(s);
        GUILayout.EndScrollView();
    }

}
