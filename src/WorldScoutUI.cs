/*
 * Confirmation window for scouting a tile. `Init` stores the target and shows its view
 * coordinates, the uranium cost and the travel time from the player's city. The scout button is
 * shown only when the player has enough uranium; otherwise a buy button replaces it. The check
 * runs again on every resource update while the window is enabled.
 */
using UnityEngine;
using net_pb;

public class WorldScoutUI : ComponentBase
{
    public UILabel Title;
    public UILabel Position;
    public UILabel Cost;
    public UILabel TimeLab;
    /// <summary>
    /// Picks the cost rule. When set, the fixed cost `Arg3` of config row 67 is used. Otherwise the
    /// cost scales with the target level, stored in `watchCost`.
    /// </summary>
    private bool flag = false;
    public GameObject ScoutBtn;
    public GameObject BueBtn;

    private int x = -1;
    private int y = -1;
    private long RoleID;
    private int watchCost = 0;

    /// <summary>
    /// Cost colours: yellow when affordable, red when not, with components written as 0–255 values
    /// divided by 255.
    /// </summary>
    Color Yellow = new Color (255/255f,192/255f,0,1f);
    Color Red = new Color (194/255f,14/255f,16/255f,1f);


    void OnEnable()
    {
        Singleton<Game>.Instance.OnResourceUpdate += OnResourceUpdate;
        // Checked once on enable, so the buttons match the current uranium before any update event
        // arrives.
        OnResourceUpdate(0);
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnResourceUpdate -= OnResourceUpdate;
    }

    private void OnResourceUpdate(int type)
    {
        if (flag)
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.uranium < int.Parse(ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg3).ToString()))
            {
                SetBtn(false);
            }
            else
            {
                SetBtn(true);
            }
        }
        else
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.uranium < watchCost)
            {
                SetBtn(false);
            }
            else
            {
                SetBtn(true);
            }
        }
    }

    public void Init(string name,int xx,int yy,int level,bool flag = false,long roleid = 0)
    {
        this.flag = flag;
        this.x = xx;
        this.y = yy;
        this.RoleID = roleid;
        Title.text = name;
        WorldUnit point = World.TransformUnitToViewUnit(xx, yy);
        Position.text = "X:" + point.x + "  Y:" + point.y;
        // Cost = `Arg1` + `Arg2` × level from config row 67. For example, `Arg1` 100, `Arg2` 50
        // and level 3 give 250.
        watchCost = int.Parse(ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg1).ToString()) + int.Parse(ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg2).ToString()) * level;
        Cost.text = flag == false ? watchCost.ToString() : ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg3).ToString();
        OnResourceUpdate(0);
        // Travel time runs from the player's city, converted from land to unit coordinates, to the
        // target unit at the march speed in config entry 17.
        WorldUnit grid = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        int speed = int.Parse(ExlField_GameConfig.GetArg1(17).ToString());
        float time = WorldMarchMgr.GetMoveTotalTime(new Vector2(grid.x, grid.y), new Vector2(xx, yy), speed);

        TimeLab.text = DateTimeExtend.ToMinuteSecondString((int)time);
    }
    /// <summary>
    /// 侦察
    /// </summary>
    public void OnScout()
    {
        // Scouting sends the stored unit coordinates and the target role id.
        GameSendMsg.C2SMarch(WorldMarchEnum.Scout, x, y, RoleID, -1, 0, 0, null, 0, -1, null);//侦查需要传坐标
        WorldUIMain.Instance.CloseWindowsBase(null);
    }


    private void SetBtn(bool temp)
    {
        if (temp == true)
        {
            this.Cost.color = Yellow;
            this.ScoutBtn.SetActive(true);
            this.BueBtn.SetActive(false);
        }
        else
        {
            this.Cost.color = Red ;
            this.ScoutBtn.SetActive(false);
            this.BueBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the resource item window as a second-layer window, so the player can get more of the
    /// resource.
    /// </summary>
    public void ClickBueU()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemCommon", false);
        if (cb == null)
            return;
        var item = cb as ItemCommon;
        item.InitItemResources(ItemBox.ResourcesSilver);

        item.isTwoLayerWindow();
    }

    public void ClickCancleBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }


}
