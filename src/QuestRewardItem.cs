/*
 * Holds a reward cell's texture, frame and resource sprite references.
 */
using UnityEngine;

public class QuestRewardItem : MonoBehaviour 
{
	public UITexture TextureObj;
	public GameObject Kuang;
	public UISprite ResSprite;
}
