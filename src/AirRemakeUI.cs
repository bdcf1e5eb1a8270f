/*
 * Fills the rebuild window for one aircraft and sends the rebuild request. InitAirRemakeUI takes
 * the ids from the item when one is given, otherwise the plane id from the table row, then sets
 * the title, grade mark and icon. ClickRemakeBtn sends the request only off a carrier, with no
 * forging queue running and planeInfo.opt at zero, and closes the window in every case.
 */
using UnityEngine;
using net_pb;

public class AirRemakeUI : ComponentBase
{
    public UILabel Title;   //标题

    public GameObject[] State;   //级数图片
    public UILabel[] attackLabel;
    public UITexture PlaneIcon;
    public UITexture Country;
    public UITexture[] materialIcon;
    public UILabel[] materialnum;
    public UISprite[] MaterialQualitySpr;
    public UISprite[] MaterialQualBack;
    public UILabel[] MaterialTag;
    public UILabel TimeLabel;
    public UIButton RemakeBtn;

    private PBItem AirItem;
    private int PlaneItemID;
    private int PlaneInfoID;
    private ExlRow Ari_Row;
    private ExlRow MaterialRaw;
    private int TagIndex;
    private bool IsOnAC;

    private ExlRow row;
    Color Red = new Color(0.7607843f, 0.05490196f, 0.0627451f);
    Color Green = new Color(0.23921569f, 0.85882354f, 0.16078432f);
    Color Blue = new Color(0.29411766f, 0.7137255f, 0.94509804f);


    public void InitAirRemakeUI(PBItem airItem, ExlRow Ari_Row, bool IsOnAC)
    {
        this.IsOnAC = IsOnAC;
        // Without an item only PlaneInfoID is set; AirItem and PlaneItemID keep what an earlier
        // call left.
        if(airItem != null)
        {
            this.AirItem = airItem;
            PlaneItemID = airItem.item_id;
            PlaneInfoID = airItem.plane.plane_id;
        }
        else
        {
            PlaneInfoID = (int)Ari_Row.GetRowField(ExlField_AirPlane.PlaneID);
        }
        
        this.Ari_Row = Ari_Row;
        Title.text = ExlDataMgr.GetTranslation(Ari_Row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
        // Grade is offset by 2 to index State, so grade 2 maps to slot 0; a grade below 2 gives a
        // negative index and throws. The kept window's earlier mark is hidden first.
        int quali = (int)Ari_Row.GetRowField(ExlField_AirPlane.PlaneQuality) -2 ;
        foreach (GameObject mark in State)
        {
            mark.SetActive(false);
        }
        // A grade past the last slot shows no mark.
        if (quali < State.Length)
        {
            State[quali].SetActive(true);
        }
        PlaneIcon.mainTexture = GameAssetCache.LoadTexture(Ari_Row.GetRowField(ExlField_AirPlane.Res).ToString());


    }

  
    /// <summary>
    /// "-1" means no buffs and leaves the label empty. Otherwise each comma-separated id is mapped
    /// to a buff id, then to a name followed by a space, so "3,7" yields two names.
    /// </summary>
    private void SetBuffer(string nums, UILabel label)
    {
        label.text = string.Empty;
        if (nums != "-1")
        {
            string[] numIndex = nums.Split(',');
            for (int i = 0; i < numIndex.Length; i++)
            {
                label.text += ExlField_Buffers.GetBuffName(ExlField_BuffData.GetBuffIDById(int.Parse(numIndex[i]))) + " ";
            }
        }
    }
  

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public void ClickRemakeBtn()
    {
        // On a carrier nothing is sent, but the window still closes below.
        if (IsOnAC)
        {

        }
        else
        {
            // A running forging queue is checked before opt, so only one message appears.
            PBQueueTimeInfo queueTimeInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);
            if (queueTimeInfo != null)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20009);
            }
            else if (Game.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-19205);
            }
            else
            {
                GameSendMsg.C2SRemakePlane(PlaneItemID);
            }
        }
        // Both closes run on every path, including the refused ones.
        CloseBtn();
        WorldUIMain.Instance.CloseUIWindow(EWindow.BaseWindow);
    }

}
