// Replaces NGUI's UIAtlas: a named list of sprites (no texture is kept).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		for (int i = 0; i < spriteList.Count; i++)
		{
			UISpriteData data = spriteList[i];
			if (data != null && data.name == name)
			{
				return data;
			}
		}
		return null;
	}
}
