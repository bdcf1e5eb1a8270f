/*
 * Builds one row in the carrier plane deployment list. InitPlane fills it for an owned plane item,
 * and SetCurGridPlane fills it for the plane already in the chosen grid, tagging it with produce
 * id -99 and selecting it at once; SetNull turns it into an empty slot. Both fill paths set a
 * formation dot by scanning every carrier's battle planes. They then read the AirPlane row to set
 * texture, name, level, quality colours, star sprites and attack-area markers. Selecting a row
 * reports its produce id, row and plane info to CVPlaneDeployUI.Instance through
 * SetPlaneProductId.
 */
using UnityEngine;
using System.Collections.Generic;

public class CVPlaneDeployList : MonoBehaviour
{
    public UITexture HeadSprite;
    public UILabel NameLabel;
    public UILabel PlaneLvLabel;
    public GameObject PlaneStarLv;
    public UILabel PlaneAtkAreaLab;
    public GameObject AtkAreaParent;
    public UISprite QualityBg;
    public UISprite BianduiSpr;
    public UILabel NullLabel;
    public GameObject ClickSpr;

    /// <summary>
    /// Holds the item_id from InitPlane, -99 from SetCurGridPlane, or 0 after SetNull; passed
    /// unchanged to SetPlaneProductId on selection.
    /// </summary>
    private int curPlaneProduceId;//属于CV的飞机配置阵列；如果是零，则是“arrange"
    private net_pb.PBPlaneInfo curPlaneInfo;
    /// <summary>
    /// AirPlane row of the last successful InitPlane2; neither SetNull nor a failed lookup clears
    /// it, so a later selection reports whatever row was stored last.
    /// </summary>
    private ExlRow _line;

    private GameObject starSprPrefab;
    private GameObject attackAreaGridPre;

    private bool isNull = true;

    private List<GameObject> totalSpr = new List<GameObject>();

    public void InitPlane(net_pb.PBItem plane, CVPlaneDeployUI deployUI)
    {
        // A null item leaves the row as it was, which matters because rows are pooled and may
        // still show an earlier plane.
        if (plane != null )
        {
            HeadSprite.gameObject.SetActive(true);
            NullLabel.gameObject.SetActive(false);
            QualityBg.spriteName = "FJ-zhanshikuangdi_hui";
            curPlaneProduceId = plane.item_id;
            curPlaneInfo = plane.plane;
            // Must follow the curPlaneInfo assignment, because setBianDui compares against
            // curPlaneInfo.produce_id.
            setBianDui();
            InitPlane2(curPlaneInfo.plane_id);
        }
    }

    private void InitPlane2(int curPlaneId)
    {
        // Both prefabs are loaded on the first fill and kept for later refills of this row.
        if (starSprPrefab == null)
        {
            starSprPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr", false, true, true);
        }
        if (attackAreaGridPre == null)
        {
            attackAreaGridPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true, true);
        }

        ExlRow row = ExlDataMgr.AirPlane.GetRowById(curPlaneId);
        if (row != null)
        {
            isNull = false;
            _line = row;
            HeadSprite.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_AirPlane.Res).ToString(), true, true, true);
            // Quality is parsed from the field's text, so it must be an integer string; the same
            // value drives the name, level and background colours.
            int lv = int.Parse(row.GetRowField(ExlField_AirPlane.PlaneQuality).ToString());
            PlaneLvLabel.color = AirItemList.GetqualityLineIcon(lv);
            NameLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            NameLabel.color = AirItemList.GetqualityLineIcon(lv);

            // PlaneStart is the number of star sprites shown.
            int curQua = (int)row.GetRowField(ExlField_AirPlane.PlaneStart);
            SetPlaneStar(curQua);

            // No separator is added: level 5 gives the text for 2000173 immediately followed by
            // "5".
            PlaneLvLabel.text = ExlDataMgr.GetText(2000173) + curPlaneInfo.level;
            PlaneLvLabel.color = AirItemList.GetqualityLineIcon(lv);
            QualityBg.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));

            //攻击方式
            int ybBuffId = (int)row.GetRowField(ExlField_AirPlane.AttackWay);
            ExlRow typeRow = ExlDataMgr.AttackType.GetRowById(ybBuffId);
            string detailStr = string.Empty;
            if (typeRow != null)
	        {
                detailStr = ExlDataMgr.GetTranslation(typeRow.GetRowField(ExlField_AttackType.Info).ToString());
	        }
            AttackAreaShow(ybBuffId);
        }
    }

    public void SetNull(CVPlaneDeployUI deployUI)
    {
        // Only the visuals, produce id and isNull are reset; curPlaneInfo and _line keep their
        // last values.
        HeadSprite.gameObject.SetActive(false);
        curPlaneProduceId = 0;
        NullLabel.gameObject.SetActive(true);
        QualityBg.color = Color.white;
        isNull = true;
    }

    public void SetCurGridPlane(net_pb.PBItem plane, CVPlaneDeployUI deployUI)
    {
        if (plane != null)
        {
            HeadSprite.gameObject.SetActive(true);
            NullLabel.gameObject.SetActive(false);
            QualityBg.spriteName = "FJ-zhanshikuangdi_hui";
            curPlaneProduceId = -99;//为curgrid时，arrange参数为-99
            curPlaneInfo = plane.plane;
            setBianDui();
            InitPlane2(curPlaneInfo.plane_id);

            // Unlike InitPlane, this path highlights the row and notifies the deploy window
            // immediately.
            if (ClickSpr != null)
            {
                ClickSpr.SetActive(true);
            }
            if (CVPlaneDeployUI.Instance != null)
            {
                CVPlaneDeployUI.Instance.SetPlaneProductId(curPlaneProduceId, _line, curPlaneInfo);
            }
        }
    }

    /// <summary> 攻击范围的显示 </summary>
    void AttackAreaShow(int typeId)
    {
        // Old markers are removed on every call, while star sprites are pooled instead.
        NGUITools.ClearChildren(AtkAreaParent.transform, false);

        ExlRow row = ExlDataMgr.AttackType.GetRowById(typeId);
        // An Enemy_Eff of "-1" shows no markers; otherwise Enemy_Show is a ';'-separated list of
        // "x,y" pairs, each adding one red marker.
        if (row != null && row.GetRowField(ExlField_AttackType.Enemy_Eff).ToString() != "-1")
        {
            string[] detialIds = row.GetRowField(ExlField_AttackType.Enemy_Show).ToString().Split(';');
            for (int j = 0; j < detialIds.Length; j++)
            {
                string[] grids = detialIds[j].Split(',');
                int x = int.Parse(grids[0]);
                int y = int.Parse(grids[1]);
                float offsetY = 0;
                if (y == 0)
                {
                    offsetY = 15f;
                }
                else
                { offsetY = 0; }
                //红网格
                GameObject targetGrid = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                targetGrid.GetComponent<UISprite>().spriteName = ("TY-feijigongjishiyitu_hongdian_02");
                targetGrid.name = "EnemyGrid" + j;
                // Worked example: "2,0" gives x 2, y 0, offsetY 15, position (78, 15); "1,1" gives
                // (0, -34). Each entry needs two comma parts for the indexing above.
                targetGrid.transform.localPosition = new Vector3(78 * (x - 1), -34 * y + offsetY, 0);
            }
        }
    }

    private void SetPlaneStar(int qua)
    {
        // Hides stars from a previous fill so that only qua stars end up active.
        ClearChild();
        int index = 0;
        for (int i = 0; i < qua; i++)
        {

            GameObject spr = GetFreeStarSpr();

            // Centres the stars around 0: qua 3 gives x = -32, 0, 32; index always equals i.
            Vector3 trPos = new Vector3(-16 * (qua - 1) + index * 32, 0, 0);
            spr.transform.localPosition = trPos;
            index++;
        }
    }

    private void ClearChild()
    {
        if (PlaneStarLv == null)
        {
            return;
        }
        for (int i = 0; i < PlaneStarLv.transform.childCount; i++)
        {
            PlaneStarLv.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private GameObject GetFreeStarSpr()
    {
        for (int i = 0; i < totalSpr.Count; i++)
        {
            if (totalSpr[i] != null && !totalSpr[i].activeSelf)
            {
                totalSpr[i].SetActive(true);
                return totalSpr[i];
            }
        }
        // New stars are parented to PlaneStarLv, which is why ClearChild can hide them by walking
        // its children.
        GameObject apartSpr = NGUITools.AddChild(PlaneStarLv, starSprPrefab);
        totalSpr.Add(apartSpr);
        return apartSpr;
    }

    private void setBianDui()
    {
        // Stays 0 when no carrier holds this plane; if several match, the last one scanned wins.
        int forNum = 0;
        foreach (net_pb.S2CAirCraftCarrier CVInfo in Game.CVMgr.CVInfoList)
        {
            if (CVInfo.battlePlane != null) 
            {
                foreach (net_pb.PBIntPlaneInfo planeInfo in CVInfo.battlePlane)
	            {
                    if (planeInfo.info != null && curPlaneInfo != null && planeInfo.info.produce_id == curPlaneInfo.produce_id)
                    {
                        forNum = CVInfo.formationId;
                    }
	            }
           
            }
        }

        if(BianduiSpr != null){
            BianduiSpr.gameObject.SetActive(true);
        }

        // A formationId above 0 picks one dot sprite and anything else the other; the dot is shown
        // in both cases.
        if (forNum > 0)
        {
            if (BianduiSpr != null)
            {
                BianduiSpr.spriteName = "TY-hongdian";
            }
        }
        else
        {
            if (BianduiSpr != null)
            {
                BianduiSpr.spriteName = "TY-lvdian";
            }
        }
    }

    public void SetClickSprUnActive()
    {
        if (ClickSpr != null)
        {
            ClickSpr.SetActive(false);
        }
    }

    /// <summary>
    /// Used by the deploy window to select the first row after Init; unlike OnClick it does not
    /// clear other rows' highlights itself.
    /// </summary>
    public void NormalChoose()
    {
        if (ClickSpr != null)
        {
            ClickSpr.SetActive(true);
        }
        if (CVPlaneDeployUI.Instance != null)
        {
            CVPlaneDeployUI.Instance.SetPlaneProductId(curPlaneProduceId, _line, curPlaneInfo);
        }
    }

    void OnClick()
    {
        // Clears the highlight on every listed row first, so this row ends up the only one
        // highlighted among them.
        if (CVPlaneDeployUI.Instance != null)
        {
            CVPlaneDeployUI.Instance.SetClickSprUnActive();
        }

        if (ClickSpr != null)
        {
            ClickSpr.SetActive(true);
        }
        if (CVPlaneDeployUI.Instance != null)
        {
            CVPlaneDeployUI.Instance.SetPlaneProductId(curPlaneProduceId, _line, curPlaneInfo);
        }
    }
}
