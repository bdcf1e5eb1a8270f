/*
 * Builds effect panels from the Effect table, placing one EffectObj under the top, centre or
 * bottom anchor for each run of rows that share a Breed value, and starts each panel with its
 * first row.
 */
using UnityEngine;


public class EffectUI : MonoBehaviour {
	
	
	public GameObject AncherTopObj;
	
	public GameObject AncherCenterObj;
	
	public GameObject AncherBottomObj;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void InitEffectUI()
	{
		GameObject obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/EffectObj") as GameObject;

		int Id = -1;
		
		// The index runs up to and including the row count; a row that is not found comes back
		// null and is skipped.
		for (int i = 0; i <= ExlDataMgr.Effect.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.Effect.GetRowByIndex(i);
			
			if (line != null)
			{
				int FullScreen = (int)line.GetRowField(ExlField_Effect.FullScreen);
				
				int _Aspect = (int)line.GetRowField(ExlField_Effect.AnchorGrid);
				
				int Breed = (int)line.GetRowField(ExlField_Effect.Breed);
				
				// Only a row whose Breed differs from the last created panel's starts a new panel;
				// later rows of that group play through NextId chaining.
				if (Breed != Id)
				{
					GameObject Ancher;
					if(_Aspect == 1)
					{
						Ancher = NGUITools.AddChild(this.AncherTopObj, obj);
					}
					else if (_Aspect == 3)
					{
						Ancher = NGUITools.AddChild(this.AncherBottomObj, obj);
					}
					else
					{
						Ancher = NGUITools.AddChild(this.AncherCenterObj, obj);
					}
					
					// Full-screen effects scale x and y separately to fit the screen.
					if (FullScreen == 1)
					{
						AutoSize _AutoSize = Ancher.AddComponent<AutoSize>();
						
						_AutoSize.ScaleX = true;
						
						_AutoSize.ScaleY = true;
						
						_AutoSize.ScaleXYByX = false;
					}
					
					EffectPanel _Effect = Ancher.GetComponent<EffectPanel>();

					_Effect.OnTexture(line);

					Id = Breed;
				}
			}
		}
	}
}
