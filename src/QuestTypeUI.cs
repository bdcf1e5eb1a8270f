/*
 * Hides the assigned Widget object when setWidgetFalse is called.
 */
using UnityEngine;

public class QuestTypeUI : MonoBehaviour 
{
	public GameObject Widget;
	public void setWidgetFalse()
	{
		Widget.SetActive(false);
	}
}
