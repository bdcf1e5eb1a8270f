/*
 * Header of the wonder reward panel. InitHerd fills the icon and name from the WorldBuilding row
 * and the coordinates from the MinWonder row, while MinMiracleReward writes the status, time and
 * owner labels directly.
 */
using UnityEngine;

public class MinMiracleRewardHeard : MonoBehaviour {


    public UITexture minMiracleIcon;
    public UILabel minMiracleName;
    public UILabel minMiracleStract;
    public UILabel minMiracleTime;
    public UILabel minMiraclePlayer;
    public UILabel minMirackePiont;


    public void InitHerd(ExlRow miracleRow,ExlRow miracleWorld)
    {
        minMiracleIcon.mainTexture = GameAssetCache.LoadTexture((miracleWorld.GetRowField(ExlField_WorldBuilding.Res)).ToString());
        minMiracleName.text = (ExlDataMgr.GetTranslation((miracleWorld.GetRowField(ExlField_WorldBuilding.WorldBuildingName)).ToString()));
        // Coordinates are written with fixed spacing, e.g. X 12 and Y 34 give "X:12     Y:34".
        minMirackePiont.text = "X:" + (miracleRow.GetRowField(ExlField_MinWonder.Coordinate_X)).ToString() + "     Y:" + (miracleRow.GetRowField(ExlField_MinWonder.Coordinate_Y)).ToString();

    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
