/*
 * Draws an IMGUI chat box toggled with the backquote key, lists the entered lines, and runs any
 * line starting with "!" as a GM command.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatWindow : MonoBehaviour {
	public bool		m_bShowInput;

	private Vector2	m_scrollPosition;

	/// <summary>
	/// Starts with the command prefix, so the field opens ready for a GM command.
	/// </summary>
	private string m_name = "!";

	private List<GUIContent> m_Chats = new List<GUIContent>();
	// Use this for initialization
	void Start () {
	    
	}
	
	
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// The toggle is ignored while the text field has focus, so typing a backquote into it does
		// not close the box.
		if (Input.GetKeyUp("`"))
		{
			if (GUI.GetNameOfFocusedControl() != "inputbox")
				m_bShowInput = !m_bShowInput;
		}
	}

	
	private void AddChat(int channal, string str, int color)
	{
		m_Chats.Add(new GUIContent(str));
	}
	
	private void OnGUI()
	{
		if(m_bShowInput)
		{
			bool jump = false;
			bool bEnter	= Event.current.Equals(Event.KeyboardEvent("return"));
            //->开始
            GUILayout.BeginArea(new Rect(10, 10, 300, 300), GUI.skin.box);
            GUILayout.BeginVertical();
            //->开始
            m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition);
            float fPos = m_scrollPosition.y;
            if (!jump)
            {

                fPos = 0;
                // fPos adds up each line's height at a 300-pixel width, giving the total content
                // height.
                foreach (GUIContent _value in m_Chats)
                {
                    GUILayout.Label(_value);

                    fPos += GUI.skin.label.CalcHeight(_value, 300);
                }
            }
            //->结束
            GUILayout.EndScrollView();
            // Setting the scroll position to the content height keeps the view at the newest line.
            m_scrollPosition.y = (int)fPos;

            GUI.SetNextControlName("inputbox");
            m_name = GUILayout.TextField(m_name);
            bEnter |= GUILayout.Button("Enter");
            GUILayout.EndVertical();
            GUILayout.EndArea();
            //->结束
            // execute command!
            if (bEnter && GUI.GetNameOfFocusedControl() == "inputbox" && m_name.Length != 0)
            {
                AddChat(0, m_name, 0);
				// For example "!help" is added to the chat list and "help" is passed to
				// GMCommon.Execute; the field is then cleared.
				if(m_name.StartsWith("!"))
					GMCommon.Execute(m_name.Substring(1));
                m_name = string.Empty;
                jump = true;
            }
		}
	}
}
