/*
 * A MonoBehaviour whose Start and Update bodies are empty, so attaching it does nothing.
 */
using UnityEngine;

public class ExlField_DailyQuest : MonoBehaviour
{
    void Start()
	{
	}
	
	void Update()
	{
	}
}
