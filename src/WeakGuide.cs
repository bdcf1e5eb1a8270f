/*
 * Sizes the highlight texture from a guide table row at 100 pixels per scale unit (1.5 becomes
 * 150) and shows only the effect whose index equals EffectNum.
 */
using UnityEngine;

public class WeakGuide : MonoBehaviour {

	public UITexture Toushi;

	public GameObject[] Effect;
	public UIPanel WeakGuidepanel;

	public void InitWeakGuide(ExlRow Line)
	{
		Toushi.width=(int)((float)Line.GetRowField(ExlField_WeakGuide.Xscale)*100);
		Toushi.height=(int)((float)Line.GetRowField(ExlField_WeakGuide.Yscale)*100);
		ShowEffect((int)Line.GetRowField(ExlField_WeakGuide.EffectNum));
		// Raises the panel depth to at least 334 and never lowers a higher depth.
		if(WeakGuidepanel!=null && WeakGuidepanel.depth <334) 
		WeakGuidepanel.depth = 334;
	}

	void ShowEffect(int id)
	{
		for (int i = 0; i < Effect.LongLength; i++) 
		{
			if(Effect[i]!=null)
			{
				if(id==i)
				{
					Effect[i].SetActive(true);
				}
				else
				{
					Effect[i].SetActive(false);
				}
			}
		}
	}
}
