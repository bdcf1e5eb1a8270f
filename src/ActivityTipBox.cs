/*
 * Shows one activity tip popup on the MyUI camera layer, built from a row of the Cue table.
 * OpenTipBox is the entry point: it returns early unless the game has been entered, the stronghold
 * level reaches the row's LevelLimit and UIGuideMgr.gettype() is false. It then replaces any
 * previous popup with a fresh prefab instance and passes the id and arguments to InitActivityTip,
 * which plays the row's sound and fills the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityTipBox : MonoBehaviour
{
    public UILabel ActivityDesc;
        
    /// <summary>
    /// Holds the only tip popup; each OpenTipBox call destroys the instance kept here before
    /// storing the new one.
    /// </summary>
    private static GameObject ActivityObj;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitActivityTip(int tipId, List<string> arrayStr)
    {
        ExlRow rowTip = ExlDataMgr.Cue.GetRowById(tipId);
        if (rowTip != null)
        {
            string music = rowTip.GetRowField(ExlField_Cue.Music).ToString();
            // The Music field is "-1" when the tip has no sound; any other value is loaded as a
            // Resources path and played once on the shared background sound source.
            if (music != "-1")
            {
                AudioClip tempSound = Resources.Load(music) as AudioClip;
                BackSoundMgr.Instance.SoundRes.PlayOneShot(tempSound);
            }
            if (tipId == 1022 || tipId == 1021) //根据是城池的话，将城池集合中的id转换为name
            {
                string cityIdTex = null;
                // Only the first argument is used: a comma-separated id list. For "3,5" the text
                // becomes ",<name of 3>,<name of 5>", because each name is appended after a comma
                // starting from null. A non-numeric entry makes int.Parse throw.
                string cityIds = arrayStr[0];
                string[] split = cityIds.Split(',');
                if (split.Length > 0)
                {
                    for (int i = 0; i < split.Length; i++)
                    {
                        cityIdTex = cityIdTex + "," + ExlField_WorldBuilding.GetBuildingNameById(int.Parse(split[i]));

                    }
                }
                string txID = ExlDataMgr.GetTranslation(rowTip.GetRowField(ExlField_Cue.CueText).ToString());
                ActivityDesc.text = string.Format(txID, cityIdTex);
                return;
            }
            if (tipId == 1020)//神秘商店显示
            {
                string txID = ExlDataMgr.GetTranslation(rowTip.GetRowField(ExlField_Cue.CueText).ToString());
                ActivityDesc.text = txID;
                return;
            }
            // Other tips fill string.Format placeholders in order, so {0} takes arrayStr[0]; more
            // placeholders than arguments makes string.Format throw a FormatException.
            string txID2 = ExlDataMgr.GetTranslation(rowTip.GetRowField(ExlField_Cue.CueText).ToString());
            ActivityDesc.text = string.Format(txID2, arrayStr.ToArray());
        }
    }


    public static void OpenTipBox(int tipId, List<string> arrayStr)
    {
        if (! Singleton<Game>.Instance.EnterGameState)
        {
            return;
        }
        ExlRow rowTip = ExlDataMgr.Cue.GetRowById(tipId);
        if (rowTip != null)
        {
            GameDebug.Log("Tips消息ID:" + (int)rowTip.GetRowField(ExlField_Cue.CueID), "MyDebug=");
            int iLevelLimit = (int)rowTip.GetRowField(ExlField_Cue.LevelLimit);
            CityBuildingMgr actorMgr = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
            if (actorMgr != null && actorMgr.BuildingInfo.level < iLevelLimit)
            {
                return;
            }

			if (UIGuideMgr.gettype()) {
				return;
			}
        }
        // With no Cue row the level and guide checks are skipped and the popup is still created,
        // and InitActivityTip leaves the label as the prefab has it.
        GameObject MyUICameraObj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        if (MyUICameraObj != null)
        {
            GameObject TipsBox = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/ActivityTipBox", false , true);
            if (ActivityObj != null)
            {
                GameObject.DestroyImmediate(ActivityObj);
            }
            ActivityObj = NGUITools.AddChild(MyUICameraObj, TipsBox);
            ActivityObj.transform.localPosition = TipsBox.transform.localPosition;

            ActivityTipBox item = ActivityObj.GetComponent<ActivityTipBox>();

            item.InitActivityTip(tipId, arrayStr);
        }
    }

}
