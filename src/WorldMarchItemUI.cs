/*
 * Shows one of the player's marches as a list row and keeps it live while the row is enabled.
 * `Init` reads a `PBMarchInfo` and sets everything from its numeric state: which action `Btn1`
 * sends, whether the troop and other buttons show, the progress bar and its label, and the hero
 * icon and text layout. `Update` then fetches the latest copy of the same march by id from
 * `Game.MyMarchListMgr` every frame. It refreshes the bar every frame, or once a second for state
 * 5, and refreshes the label once a second. The click handlers use the stored march to open item
 * windows, send march commands, move the world camera, or ask the server for rally troops.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class WorldMarchItemUI : MonoBehaviour
{
    /// <summary>
    /// X position given to the `Name`, `City` and `Target` labels when a hero icon is shown.
    /// </summary>
    private const int width1 = -130;
    private const int width2 = -220;
    /// <summary>
    /// Upward shift of `BtnParent` when no progress bar is shown, so the buttons take the bar's
    /// space.
    /// </summary>
    private const int offset = 40;

    public GameObject BtnParent;
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public UILabel Btn1Lable;
    public UILabel Name;
    public UILabel City;
    public UILabel Target;
    public UILabel Troop;
    public UITexture Tx1;
    public UITexture Tx2;
    public UISprite Sprite2;
    public UIProgressBar bar;
    public UILabel barLabel;

    /// <summary>
    /// Set by `OnRecall` to the march whose recall item window was last opened. It is static, so
    /// one value is shared by all rows.
    /// </summary>
    public static int MarchID;
    /// <summary>
    /// True for states 1, 2, 3, 5, 6 and 7. `Update` only moves the bar while this is set.
    /// </summary>
    private bool havaProcessBar = false;
    /// <summary>
    /// Set only for state 5. It moves bar updates from every frame to the once-a-second pass.
    /// </summary>
    private bool refreshOneSecond = false;

    private PBMarchInfo myMarch;

    /// <summary>
    /// Countdown for the once-a-second block in `Update`. Starting at 0 makes the first frame
    /// refresh at once.
    /// </summary>
    private float currentTime = 0.0f;

    /// <summary>
    /// Each enabled row subscribes, so every row gets each rally-troops reply.
    /// `OnS2CGetRallyTroops` filters the replies by rally id.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.onS2CGetRallyTroops += OnS2CGetRallyTroops;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.onS2CGetRallyTroops -= OnS2CGetRallyTroops;
    }

    public void Init(PBMarchInfo march)
    {
        this.myMarch = march;

        // Btn1 is rebound per state: recall, go home or cancel rally; any other state hides it,
        // and it is shown again if the same item is later reused for a state that has an
        // action.
        Btn1.SetActive(true);
        if ((march.state == 1 && march.marchType != 7 && march.marchType != 999) || march.state == 2 || march.state == 3)
        {
            Btn1Lable.text = ExlDataMgr.GetText(1038);
            Btn1.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnRecall";
        }
        else if (march.state == 4 || march.state == 5 || march.state == 8 || march.state == 10)
        {
            Btn1Lable.text = ExlDataMgr.GetText(1039);
            Btn1.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnGoHome";
   
        }
        else if (march.state == 7 && (march.marchType == (int)PBMarchType.marchCityRally || march.marchType == (int)PBMarchType.marchPVERally))
        {
            Btn1Lable.text = ExlDataMgr.GetText(1040);
            Btn1.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnRallyCancel";

        }
        else
        {
            Btn1.SetActive(false);
        }

        // Marches with an empty troop list hide the troop button and the troop count label.
        if (march.troop.Count <= 0)
        {
            Btn2.SetActive(false);
            Troop.gameObject.SetActive(false);
        }
        else
        {
            Btn2.SetActive(true);
            Troop.gameObject.SetActive(true);
            int troopNum = GetTroopsNum(march.troop);
            // The count is the sum of all troop entries. For example, entries of 300 and 700 show
            // 1000, with thousands separators.
            Troop.text = ExlDataMgr.GetText(1041) + ":" + GameCoinUtil.ToQianFenHaoString(troopNum);
        }

        // `Btn4` shows only in states 1, 2, 3 and 6, and in states outside the listed set.
        if (march.state == 4 || march.state == 5 || march.state == 7 || march.state == 8 || march.state == 9 || march.state == 10 || march.state == 11)
        {
            Btn4.SetActive(false);
        }
        else
        {
            Btn4.SetActive(true);
        }

        havaProcessBar = false;
        if (march.state == 1 || march.state == 2 || march.state == 3 || march.state == 6 || march.state == 7)
        {
            // Remaining seconds are truncated to whole seconds before formatting.
            var lastTime = (int)(march.targetTime - march.curTime); //剩余时间
            barLabel.text = ExlDataMgr.GetText(1036) + " " + lastTime.ToSmartTimeFormatString();
            havaProcessBar = true;
            refreshOneSecond = false;
        }
        else if (march.state == 5)
        {
            // Output is prorated by elapsed time. For example, `getCount` 1000, `targetTime` 200
            // and `curTime` 50 give 1000 / 200 * 50 = 250, shown as 250/1000.
            float currentOut = march.getCount / march.targetTime * march.curTime;
            barLabel.text = ExlDataMgr.GetText(1037) + " " + GameCoinUtil.ToQianFenHaoString((long)currentOut) + "/" + GameCoinUtil.ToQianFenHaoString((long)march.getCount);
            havaProcessBar = true;
            refreshOneSecond = true;
        }

        //进度条控制
        if (havaProcessBar)
        {
            bar.gameObject.SetActive(true);
            var progressValue = 0.0f;
            // Guards the division, so a zero target time leaves the bar empty.
            if (march.targetTime > 0.0f)
                progressValue = march.curTime / march.targetTime;
            bar.value = progressValue;
            // With a bar, the buttons sit at y 0. Without one they move up by `offset`, which is
            // 40.
            BtnParent.transform.localPosition = new Vector3(BtnParent.transform.localPosition.x, 0, 0);
        }
        else
        {
            BtnParent.transform.localPosition = new Vector3(BtnParent.transform.localPosition.x, offset, 0);
            bar.gameObject.SetActive(false);
        }


        SetHero();

        // The icon and the name both come from the state, not from `marchType`.
        Tx1.mainTexture = WorldUIMain.GetMarchTypeTx(march.state);
        Name.text = WorldUIMain.GetMarchTypeName(march.state);
        var unit = World.TransformLandToUnit(march.target.x, march.target.y);
        var uui = World.TransformUnitToViewUnit(unit.x, unit.y);
        City.text = ExlDataMgr.GetText(1034) + ":" + Singleton<Game>.Instance.ClientRoleInfo.city_name;
        // The target's land coordinates go land → unit → view, so the label shows the same
        // coordinates the player sees on the map.
        Target.text = ExlDataMgr.GetText(1035) + " " + "X:" + uui.x + " " + "Y:" + uui.y;
    }

    /// <summary>
    /// Only marches with a hero level above 0 change anything. They show the player's own avatar as
    /// the head icon and move the three labels to x = -130.
    /// </summary>
    private void SetHero()
    {
        if (myMarch.heroLevel > 0)
        {
            Sprite2.gameObject.SetActive(true);
            Tx2.gameObject.SetActive(true);

            string pictureRes = "Textures/HeadIcons/" + Singleton<Game>.Instance.ClientRoleInfo.avatar;
            Tx2.mainTexture = GameAssetCache.LoadTexture(pictureRes, true, true, true);


            Name.transform.localPosition = new Vector3(width1, Name.transform.localPosition.y, 0);
            City.transform.localPosition = new Vector3(width1, City.transform.localPosition.y, 0);
            Target.transform.localPosition = new Vector3(width1, Target.transform.localPosition.y, 0);
        }
    }

    private int GetTroopsNum(List<PBIntKeyValue> troops)
    {
        int num = 0;
        foreach (var troop in troops)
        {
            num += troop.value;
        }

        return num;
    }

    /// <summary>
    /// When the manager no longer returns the march, the last stored copy is kept, so the row keeps
    /// showing its final values.
    /// </summary>
    private void Update()
    {
        //每次获得更新值 
        var tempMarch = Game.MyMarchListMgr.GetBattleMarchById(this.myMarch.marchId);
        if (tempMarch != null)
        {
            this.myMarch = tempMarch;
        }
        if (havaProcessBar)
        {
            // The bar only moves while the march is unfinished and has a positive duration, which
            // also keeps the division away from zero.
            if (myMarch.curTime < myMarch.targetTime && myMarch.targetTime > 0)
            {
                if (!refreshOneSecond)
                {
                    var progressValue2 = myMarch.curTime / myMarch.targetTime;
                    bar.value = progressValue2;
                }
            }
        }



        //一秒更新数据
        if (currentTime > 0.0f)
        {
            currentTime -= RealTime.deltaTime;
            return;
        }
        currentTime = 1.0f;

        //进度条控制
        if (havaProcessBar)
        {
            if (myMarch.curTime < myMarch.targetTime && myMarch.targetTime > 0)
            {
                if (refreshOneSecond)
                {
                    var progressValue = myMarch.curTime / myMarch.targetTime;
                    bar.value = progressValue;
                }
            }
        }


        // Same label formulas as `Init`, fed with the newest march data.
        if (myMarch.state == 1 || myMarch.state == 2 || myMarch.state == 3 || myMarch.state == 6 || myMarch.state == 7)
        {
            var lastTime = (int)(myMarch.targetTime - myMarch.curTime);
            barLabel.text = ExlDataMgr.GetText(1036) + " " + lastTime.ToSmartTimeFormatString();
        }
        else if (myMarch.state == 5)
        {
                var currentOut = myMarch.getCount / myMarch.targetTime * myMarch.curTime;
                barLabel.text = ExlDataMgr.GetText(1037) + " " + GameCoinUtil.ToQianFenHaoString((long)currentOut) + "/" + GameCoinUtil.ToQianFenHaoString((long)myMarch.getCount);         
        }
    }

    //行军加速
    void OnSpeedUp()
    {
        // Opens the item window for speed-up items for this march. A null window means it did not
        // open, so nothing is initialised.
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0);
        if (cb == null)
            return;
        (cb as ItemCommon).InitItemCommon(7, WorldUIMain.Instance.MarchSpeenUpProcess, myMarch.marchId);
    }

    //前往目标
    void OnGoto()
    {
        WorldUIMain.Instance.CloseAllUIPanel();     

        if (WorldUIMain.Instance.isInWorld)
        {
            // Inside the world scene, the camera moves to the position reported by the world's
            // march object for this march id.
            var movePos = World.Instance.GetWorldMarchMgr(this.myMarch.marchId).MarchGotoPosition;
            World.Instance.GotoPixelPosition(movePos.x, movePos.y, true, false, false, false, 0.3f);

            var unit = World.TransfromPixelToUnit(movePos.x, movePos.y);
            var landUnit = World.TransformUnitToLand(unit.x, unit.y);
            WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
            WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
       
        }
        else
        {
            // Outside the world scene, the scene is switched first and the camera is placed from
            // the march data alone.
            GotoWorld();
        }
    }

    private void GotoWorld()
    {
        WorldUIMain.Instance.OnSceneChange(null, true);

        // For moving states the camera goes to where the march should be now. That point is found
        // by interpolating between the two endpoints by the elapsed fraction.
        if (myMarch.state == 1 || myMarch.state == 2 || myMarch.state == 3 || myMarch.state == 6 || myMarch.state == 11)
        {
            WorldUnit origin;
            WorldUnit target;
            // State 6 swaps the endpoints, so interpolation runs from the target back to the
            // origin.
            if (myMarch.state == 6)
            {
               origin = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
               target = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
            }
            else
            {
                origin = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
                target = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
            }


            // Leaves before the division when the duration is zero, and the camera is not moved.
            if (myMarch.targetTime == 0) return;

            var from = new Vector3(origin.x, origin.y, -200);
            var to = new Vector3(target.x, target.y, -200);

            var progress = myMarch.curTime / myMarch.targetTime;

            // For example, at half the travel time the camera centres midway between the two
            // endpoints, at z = -200.
            var currentpos = Vector3.Lerp(from, to, progress);
            World.Instance.GotoPixelPosition(currentpos.x, currentpos.y, true, false, false, false, 0.3f);

            var unit = World.TransfromPixelToUnit(currentpos.x, currentpos.y);
            var landUnit = World.TransformUnitToLand(unit.x, unit.y);
            WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
            WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();

        }
        else
        {
            // Marches that are not moving just centre on the target tile.
            var unit = World.TransformLandToUnit(myMarch.target.x, myMarch.target.y);
            WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
        }
    }

    //行军部队ui
    void OnTroops()
    {
        // Rally marches keep their troop list on the server in these states. City and PVE rallies
        // need state 1 or 7; the other two types need state 11 or 7. The client requests the list,
        // shows a loading overlay for up to 20 seconds, and waits for `OnS2CGetRallyTroops`.
        if ((myMarch.marchType == (int)PBMarchType.marchCityRally || myMarch.marchType == (int)PBMarchType.marchPVERally) && (myMarch.state == 1 || myMarch.state == 7) ||
           (myMarch.marchType == (int)PBMarchType.marchQijiRally || myMarch.marchType == (int)PBMarchType.marchMonsterAttack) && (myMarch.state == 11 || myMarch.state == 7))
        {
            LittleLoading.Open(20f);
            GameSendMsg.SendGetRallyTroops(myMarch.rallyId);
            return;
        }
        // All other marches show the troops already held in the march data.
        WorldUIMain.Instance.ViewTroopInfo(myMarch.troop, myMarch.state, myMarch.heroLevel, GetHeroName(myMarch.avatar));
    }

    void OnS2CGetRallyTroops(PBMarchInfo marchInfo)
    {
        // The loading overlay closes for every reply, before the rally-id check. Replies for other
        // rows' rallies are then ignored.
        LittleLoading.Close();
        if (marchInfo.rallyId != this.myMarch.rallyId)
        {
            return;
        }
        WorldUIMain.Instance.ViewTroopInfo(marchInfo.troop, myMarch.state, myMarch.heroLevel, GetHeroName(myMarch.avatar));
    }
    string GetHeroName(string imgPath)
    {
        // Looks up a hero-image row whose head resource matches the player's avatar and returns
        // that row's hero name. It returns an empty string when no row matches.
        for (int i = 0;i<=ExlDataMgr.HeroImage.GetRowCount(); i++)
        {
            ExlRow rw = ExlDataMgr.HeroImage.GetRowByIndex(i);
            if (rw!=null)
            {
                if (rw.GetRowField(ExlField_HeroImage.HeadRes).ToString()== Singleton<Game>.Instance.ClientRoleInfo.avatar)
                {
                    return rw.GetRowField(ExlField_HeroImage.HeroName).ToString();
                }
            }
        }
        return string.Empty;
    }
    void OnRallyCancel()
    {
        GameSendMsg.C2SRallyCancel(myMarch.marchId);
    }

    //召回部队
    void OnRecall()
    {

        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
        if (cb == null)
            return;
        (cb as ItemSingle).InitItemSingleByRecall(108, null, myMarch, null, "Use Item", 0, "Target");

        // Stored after the window has opened. It is not stored if the window could not be opened.
        MarchID = myMarch.marchId;
    }
    //返回驻地
    void OnGoHome()
    {
        GameSendMsg.C2SMarchGoHome(myMarch.marchId);
    }
}
