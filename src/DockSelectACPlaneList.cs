/*
 * Fills one aircraft slot of a carrier screen from a plane record and, on click, opens the plane
 * deploy panel. InitPlaneList or InitPlaneInPirate sets the icon, level label and quality colours
 * from the AirPlane table row. InitPlaneList also stores the carrier and plane that OnClick reads,
 * while InitPlaneInPirate turns clicking off by clearing IfShowWindow. OnClick also checks whether
 * the NoAir label is active, so one of the init methods must run before a click is handled.
 */
using System;
using UnityEngine;

public class DockSelectACPlaneList : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged to CVPlaneDeployUI.Init as the slot index when the panel opens.
    /// </summary>
    public int Grid;
    public UISprite QualityBg;
    public GameObject NumBg;
    public UITexture Icon;
    public UILabel Num;
    public UISprite Quality;
    public UILabel NoAir;
    /// <summary>
    /// Gate for OnClick: while false, clicks do nothing.
    /// </summary>
    public bool IfShowWindow;
    
    /// <summary>
    /// When null, a click pushes a message instead of opening the deploy panel.
    /// </summary>
    private net_pb.S2CAirCraftCarrier AC;
    private DockSelectAC Parent;
    private net_pb.PBPlaneInfo curPlane;

    void Awake()
    {
    }
    /// <summary>
    /// When showWindow is false, the BoxCollider is turned off so the slot stops receiving clicks;
    /// this method does not turn it back on when later called with true.
    /// </summary>
    public void InitPlaneList(net_pb.PBPlaneInfo plane, bool showWindow = false, net_pb.S2CAirCraftCarrier AC = null)
    {
        if (plane != null)
        {
            GameDebug.Log("keyvalue " + plane.plane_id, "MyDebug=");
        }
        curPlane = plane;
        this.AC = AC;
        IfShowWindow = showWindow;
        if (!showWindow)
        {
            if (gameObject != null)
            {
                gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                return;
            }
        }
        // A null plane shows the empty-slot state, and OnClick relies on NoAir being active to
        // recognise that state.
        if (plane == null)
        {
            Icon.mainTexture = null;
            NumBg.SetActive(false);
            Num.gameObject.SetActive(false);
            Quality.gameObject.SetActive(false);
            NoAir.gameObject.SetActive(true);
            QualityBg.color = Color.white;
            return;
        }
        // If the id has no table row, the previous visuals stay as they were and only curPlane, AC
        // and IfShowWindow change.
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane.plane_id);
        if (row != null)
        {
            NumBg.SetActive(true);
            Num.gameObject.SetActive(true);
            Quality.gameObject.SetActive(true);
            NoAir.gameObject.SetActive(false);
            Icon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_AirPlane.Res).ToString(), true, true, true);
            // MakePixelPerfect resets the texture to its native size, so the 0.45 scale has to be
            // applied after it.
            Icon.MakePixelPerfect();
            Icon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            QualityBg.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
            Num.text = ExlDataMgr.GetText(2000173) + plane.level;
            int quality = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
            Num.color = AirItemList.GetqualityLineIcon(quality);
            Quality.spriteName = Game.DockMgr.GetqualityIcon(quality);
        }
    }
    /// <summary>
    /// Same table-driven visuals as InitPlaneList, but for a bare id and level: stars replace the
    /// quality sprite, the hover description gets the translated plane name, and clicking is
    /// disabled; an unknown id only hides the number and quality widgets.
    /// </summary>
    public void InitPlaneInPirate(int PlaneID, int level)
    {
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(PlaneID);
        if (row != null)
        {
            NumBg.SetActive(true);
            Num.gameObject.SetActive(true);
            Quality.gameObject.SetActive(true);
            NoAir.gameObject.SetActive(false);
            Icon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_AirPlane.Res).ToString(), true, true, true);
            Icon.MakePixelPerfect();
            Icon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            QualityBg.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
            Num.text = ExlDataMgr.GetText(2000173) + level;
            int quality = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
            Num.color = AirItemList.GetqualityLineIcon(quality);
            Quality.spriteName = Game.DockMgr.GetqualityIcon(quality);
            Quality.gameObject.SetActive(false);
            // Stars are attached under the quality sprite's parent at a fixed offset and 0.6
            // scale, taking the hidden sprite's place.
            PlaneStarsManager.AddPlanStarsByPlaneId(PlaneID, 28, Quality.transform.parent.gameObject, new Vector2(-36.62f, 46.64f), 0.600000f, PlaneStarsManager.AlignType.Center);
            // Requires a ShiporAirDes component on the same GameObject.
            gameObject.GetComponent<ShiporAirDes>().des = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            IfShowWindow = false;
        }
        else
        {
            NumBg.SetActive(false);
            Num.gameObject.SetActive(false);
            Quality.gameObject.SetActive(false);
        }
    }
    public void InitPlaneParent(DockSelectAC parent)
    {
        Parent = parent;
    }
    public void OnClick()
    {
        if (!IfShowWindow)
        {
            return;
        }
        if (AC == null)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120019, false);
        }
        else
        {
            // An empty slot with no owned planes shows a message instead of a panel with nothing
            // to deploy.
            if (NoAir.gameObject.activeSelf && Game.AirPlaneMgr.AirPlaneList.Count == 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020, false);
                return;
            }
            ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");
            CVPlaneDeployUI panel = (CVPlaneDeployUI)component;
            // Base value is the command value for the carrier's level plus carrier buff 119 and
            // role boost 119.
            int Speed = (ExlField_CVData.GetCommandRealValue(AC.infoId, AC.level) + ExlField_CVData.GetAddBuffer(AC.infoId, 119)) +
                Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119);
            // Scaled in parts per 10000 by buff 54, truncated, then multiplied by 6; e.g. base 100
            // with 500 bonus gives 100*10500/10000=105, then 630; base 7 gives 73500/10000=7, then
            // 42.
            Speed = Speed * (10000 + ExlField_CVData.GetAddBuffer(AC.infoId, 54) +
                Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54)) / 10000 * 6;
            panel.Init(Grid, AC.produceId, curPlane, Speed);
            // Buttons are turned off after Init, so a carrier in cooldown or lost state can view
            // the panel but not act from it.
            if (AC.state == Convert.ToInt32(net_pb.S2C_AirCraftCarrier_Fleet_State.S2CSTATE_CV_COOLDOWN) ||
                AC.state == Convert.ToInt32(net_pb.S2C_AirCraftCarrier_Fleet_State.S2CSTATE_CV_LOST))
            {
                panel.SetBtnsFalse();
            }
        }
    }
}
