/*
 * Shows a building name with its map coordinates as an underlined label; clicking it switches to
 * the world scene and moves to that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailPlayerInboxMMLabList : ComponentBase
{
    public UILabel MinMiracleDecLab;

    private int MinMiracleUnitX;
    private int MinMiracleUnitY;

	void Start () 
    {
	
	}
	
    public void InitLabel(net_pb.PBArg3 minMiracleInfo)
    {
        // arg1 is the building id and arg2 and arg3 are view coordinates, e.g. 120 and 45 give
        // "Name [u]X:120 Y:45[/u]"; the coordinates are kept for clicks.
        string buildName = ExlField_WorldBuilding.GetBuildingNameById(minMiracleInfo.arg1);
        MinMiracleUnitX = minMiracleInfo.arg2;
        MinMiracleUnitY = minMiracleInfo.arg3;
        MinMiracleDecLab.text = buildName + " [u]X:" + MinMiracleUnitX + " Y:" + MinMiracleUnitY + "[/u]";
    }

    void OnClick()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> param = new List<int>();
        param.Add(1);
        param.Add(0);
        WorldUIMain.Instance.OnSceneChange(param, true);

        // 前往指定的点的坐标.
        WorldUnit wordUnit = World.TransformViewUnitToUnit(MinMiracleUnitX, MinMiracleUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(wordUnit.x, wordUnit.y);
    }
}
