/*
 * Shows one reinforcing march as an expandable list entry. Both Init methods store the march ID,
 * fill the name from the alliance roster and build one child row per troop entry. They also total
 * the troop counts and stretch the background down to the last row. InitWorldWonderList also sets
 * the march type, which picks the row prefab, and retargets the shared send-home button's
 * UIButtonMessage. The click handlers send the stored march ID to the server.
 */
using System.Collections.Generic;
using UnityEngine;

#region EmbassyList（单个大使馆界面）
public class EmbassyList : MonoBehaviour
{
    public UITexture RankIcon;
    public UILabel Name;
    public UILabel TroopNum;
    public UISprite JianTou;
    public GameObject TweenParents = null; //兵种详细信息挂载点，fanhuabianshen
    public UISprite BgSpr;
    public GameObject SendHomeBtn = null; // 召回单个的按钮
    public UILabel SendHomeBtnLab;
    public UILabel TroopsDetailLabel;

    // 行军id
    private int MarchId;

    /// <summary>
    /// 行军类型
    /// </summary>
    private int MarchTypeId;

    /// <summary>
    /// 占领该世界奇迹的玩家id
    /// </summary>
    private long OccupyRoleId;

    private EmbassyListTropInfo TropInfo;
    /// <summary>
    /// Expanded state flipped by EmbassyListFinish. It starts true, so the first call sets it false
    /// and turns the arrow to 0 degrees.
    /// </summary>
    private bool bol = true;

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// 召回的按钮
    /// </summary>
    private void ClickSendHomeBtn()
    {
        GameSendMsg.EmbassySendOneHome(this.MarchId);
    }

    /// <summary>
    /// 联盟信息
    /// </summary>
    private void AllianceMember(long roleId)
    {
        // This searches the current alliance roster one member at a time. If the role isn't found,
        // Name and RankIcon keep the values the prefab gave them.
        foreach (var item in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (item.role_id == roleId)
            {
                this.Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ") " + item.role_name;
                AllianceUI.SelectRankIcon(this.RankIcon, item.rank);
                return;
            }
        }
    }

    /// <summary>
    /// 联盟兵种信息
    /// </summary>
    private void TroopInfo(List<net_pb.PBIntKeyValue> info)
    {
        //gameobject rTrans是需要动态添加的格子prefab,范化变身
        GameObject rTrans;
        // MarchTypeId is 1 only after InitWorldWonderList has set it, which it does before calling
        // TroopInfo. Embassy marches keep the default 0 and use the embassy row prefab.
        if (this.MarchTypeId == 1)
        {
            rTrans = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/WorldWonderListInfo");
        }
        else
        {
            rTrans = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyListTropInfo");
        }

        this.TweenParents.SetActive(true);
        int i = 0;
        int c = 0;    //兵种用户数量，为了设置bottomAnchor

        foreach (net_pb.PBIntKeyValue item in info)
        {
            GameObject go = NGUITools.AddChild(this.TweenParents, rTrans); //fanhuabianshen 单个大使馆列表
            //将格子放在适当的位置
            go.transform.localPosition = new Vector3(0, -66 - 40 * i, 0);
            // After the loop, TropInfo holds the last row's component, and its XianSpr becomes the
            // background's bottom anchor below.
            TropInfo = go.GetComponent<EmbassyListTropInfo>();

            //初始化兵种详细信息
            TropInfo.InitTropInfo(item);

            c += item.value;
            i++;
        }
        //调整面板，拉长锚点
        BgSpr.leftAnchor.target = this.gameObject.transform;
        BgSpr.rightAnchor.target = this.gameObject.transform;
        // Anchoring the bottom to the last row's divider with a zero offset makes the background
        // grow with the number of troop rows.
        BgSpr.bottomAnchor.target = TropInfo.XianSpr.transform;
        BgSpr.topAnchor.target = this.gameObject.transform;
        BgSpr.bottomAnchor.absolute = 0;

        //把总兵力设置了
        this.TroopNum.text = ExlDataMgr.GetText(1020) + " " + GameCoinUtil.ToQianFenHaoString(c);

        // BgSprOnClick runs after a 0.01-second delay, so it comes after the anchor reset and
        // update below rather than before them.
        base.Invoke("BgSprOnClick", 0.01f);
        BgSpr.ResetAnchors();
        BgSpr.UpdateAnchors();
    }

    private void BgSprOnClick()
    {
        BgSpr.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitEmbassyList(net_pb.PBMarchInfo march, int index = 0)
    {
        this.MarchId = march.marchId;
        this.AllianceMember(march.roleId);
        this.TroopInfo(march.troop);

        if (this.SendHomeBtnLab != null)
        {
            this.SendHomeBtnLab.text = ExlDataMgr.GetText(3005);
        }

        // Index 1 hides the send-home button. EmbassyUI passes 0, which leaves the button as the
        // prefab has it.
        if (index == 1)
        {
            this.SendHomeBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///  绑定给触发事件，世界奇迹中的召回按钮
    /// </summary>
    private void ClickWonderTroopsSendHome()
    {
        LittleLoading.Open();
        GameSendMsg.C2SWonderSendHome(this.MarchId);
    }

    /// <summary>
    /// 世界奇迹回家按钮
    /// </summary>
    private void ClickWonderTroopsGoHome()
    {
        // If the local player is also the wonder's occupier, a confirmation with text 1578 is
        // shown first, and the go-home request is sent only from its callback. Otherwise the
        // request goes out at once.
        if (this.OccupyRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            MessageCase mCase = new MessageCase();
            GameObject obj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            if (obj != null)
                mCase.Show(ExlDataMgr.GetText(1578), obj, (c) =>
                {
                    LittleLoading.Open();
                    GameSendMsg.C2SMarchGoHome(this.MarchId);
                });
        }
        else
        {
            LittleLoading.Open();
            GameSendMsg.C2SMarchGoHome(this.MarchId);
        }
    }

    /// <summary>
    /// 初始化世界奇迹界面
    /// </summary>
    /// <param name="march"></param>
    public void InitWorldWonderList(net_pb.PBMarchInfo march, long occupyRoleId)
    {
        this.MarchTypeId = 1;
        this.OccupyRoleId = occupyRoleId;
        this.MarchId = march.marchId;
        this.AllianceMember(march.roleId);
        this.TroopInfo(march.troop);
        // The occupier gets a recall button bound to ClickWonderTroopsSendHome, and everyone else
        // has the button hidden.
        if (occupyRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            this.SendHomeBtn.gameObject.SetActive(true);
            this.SendHomeBtnLab.text = ExlDataMgr.GetText(3005);//"召回";
            this.SendHomeBtn.GetComponent<UIButtonMessage>().functionName = "ClickWonderTroopsSendHome";
        }
        else
        {
            this.SendHomeBtn.gameObject.SetActive(false);
        }

        //有回家按钮，
        if (march.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // This check comes after the occupier case. So when the local player owns this march,
            // the button ends as go-home with text 3006, even if they are also the occupier.
            this.SendHomeBtn.gameObject.SetActive(true);
            this.SendHomeBtnLab.text = ExlDataMgr.GetText(3006);
            this.SendHomeBtn.GetComponent<UIButtonMessage>().functionName = "ClickWonderTroopsGoHome";
        }
    }

    /// <summary>
    /// 点击军队列表，展开细节
    /// </summary>
    public void EmbassyListFinish()
    {
        this.bol = !this.bol;

        if (this.bol)
        {
            this.JianTou.transform.localEulerAngles = new Vector3(0, 0, 270);
        }
        else
        {
            this.JianTou.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (this.TroopsDetailLabel != null)
        {
            this.TroopsDetailLabel.text = ExlDataMgr.GetText(3007);
        }
    }
}
#endregion
