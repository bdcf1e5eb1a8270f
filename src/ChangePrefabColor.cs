/*
 * On Start, sets the color of each material on the assigned Renderer to newColor; with no Renderer
 * assigned, nothing changes.
 */
using UnityEngine;

public class ChangePrefabColor : MonoBehaviour
{

	public Color newColor ;
	public Renderer render ;
	private Material materials  ;




	void Awake()
	{

	}
	// Use this for initialization
	void Start()
	{
		SetColor();
	}

	void OnDestroy()
	{

	}
	void SetColor()
	{
		if (render != null)
		{
			foreach (Material materials in render.materials )
			{
				materials.color = newColor;
			}
		}
	}
}
