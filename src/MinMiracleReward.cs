/// <summary>
/// 神奇星球排行奖励UI管理脚本
/// </summary>
using UnityEngine;

public class MinMiracleReward : ComponentBase
{
    /// <summary>
    /// Server record for the selected wonder, stored by InitMiracleRewardRss. While it is null,
    /// SetInfo is skipped and both SetMinMiracleShowInfo and the per-frame timer update return
    /// without touching the labels.
    /// </summary>
    net_pb.PBRss pbRss;


    /// <summary>
    /// Prefabs are loaded in OnEnable, so they stay null until the component has been enabled once;
    /// reward building in SetInfo relies on that having happened first.
    /// </summary>
    GameObject _RewardBigItem;      //大奖品item
    GameObject _RewardCrossItem;    //横向排列小item
    ExlRow _itemRow;                //假数据物品
    public GameObject OneSpecialObj;   //一个特色物品父类
    public GameObject TwoSpecialObj;   //两个特色物品父类
    /// <summary>
    /// Slots for the two-item special layout, filled one reward per slot in array order.
    /// </summary>
    public GameObject[] TwoSpecialArr; //两个特色物品父类
    /// <summary>
    /// Table that receives one MinMiracleRewardCrossItem row per four common rewards.
    /// </summary>
    public UITable minItem;            //普通排行榜砖石列表
    public MinMiracleRewardHeard mirHeard; // 排行信息表
    private ExlRow minMiracleRow;


    /// <summary>
    /// Last status text chosen in SetMinMiracleShowInfo; a state other than 3, 6, 7 or 8 leaves the
    /// previous text and color in place.
    /// </summary>
    string MinMiracleStrctStr;
    float InTime;

    /// <summary>
    /// 存储服务器转来的信息
    /// </summary>
    /// <param name="pb"></param>
    public void InitMiracleRewardRss(net_pb.PBRss pb=null)
    {
        // Stored before InitSetInfo because both it and Update read pbRss. Passing null stops the
        // label and timer refresh, but reward items built earlier stay under their parents.
        pbRss = pb;
        InitSetInfo();
    }

   void OnEnable()
   {
       // Reloaded on every enable, so the fields hold a prefab whenever the component is active.
       _RewardBigItem = GameAssetCache.LoadPrefab("Prefabs/MinMiracle/MinMiracleRewardBigItem") as GameObject;
       _RewardCrossItem = GameAssetCache.LoadPrefab("Prefabs/MinMiracle/MinMiracleRewardCrossItem") as GameObject;
    }

    void InitSetInfo()
    {
        if (pbRss != null)
        {
            // wonderId is the key for both the MinWonder and the WorldBuilding tables in SetInfo.
            SetInfo(pbRss.wonderId);
        }
        SetMinMiracleShowInfo();
    }

    void SetInfo(int minMiracleID = 0)
    {
        // Both rows are looked up with the same id. The header needs both rows, but the reward
        // lists need only the MinWonder row, so a missing WorldBuilding row still shows the
        // rewards.
        minMiracleRow = ExlDataMgr.MinWonder.GetRowById(minMiracleID);
        ExlRow miracleWorldRow = ExlDataMgr.WorldBuilding.GetRowById(minMiracleID);
        if (minMiracleRow != null)
        {

            if (mirHeard != null && miracleWorldRow != null)
            {
                mirHeard.InitHerd(minMiracleRow, miracleWorldRow);
            }


            // Ids and counts are '|'-separated lists paired by position; for example "101|102"
            // with "5|1" gives item 101 x5 and item 102 x1.
            string rewardId = minMiracleRow.GetRowField(ExlField_MinWonder.SpecialReward_ID).ToString();
            string rewardNum = minMiracleRow.GetRowField(ExlField_MinWonder.SpecialReward_Num).ToString();
            string[] RewardStrArr = rewardId.Split('|');   //特殊奖励
            string[] RewardNumArr = rewardNum.Split('|');

            SetSpecialReward(RewardStrArr, RewardNumArr);
            rewardId = minMiracleRow.GetRowField(ExlField_MinWonder.Reward_ID).ToString();
            rewardNum = minMiracleRow.GetRowField(ExlField_MinWonder.Reward_Num).ToString();
            RewardStrArr = rewardId.Split('|');//普通奖励
            RewardNumArr = rewardNum.Split('|');
            SetCommonReward(RewardStrArr, RewardNumArr);
        }
    }

    /// <summary>
    /// 特殊奖励
    /// </summary>
    /// <param name="RewardStrArr"></param>
    /// <param name="RewardNumArr"></param>
    void SetSpecialReward(string[] RewardStrArr, string[] RewardNumArr)
    {
        string[] ItemStrId = RewardStrArr;
        string[] ItemNumStr = RewardNumArr;
        // With more than one id the two-slot layout is shown. The loop runs over TwoSpecialArr, so
        // ids past its length are not shown, and int.Parse throws if an entry is not an integer.
        if (ItemStrId.Length > 1)
        {
            if (OneSpecialObj.activeSelf)
            {
                OneSpecialObj.SetActive(false);
            }
            if (!TwoSpecialObj.activeSelf)
            {
                TwoSpecialObj.SetActive(true);
            }
            for (int i = 0; i < TwoSpecialArr.Length; i++)
            {
                InstanceSObj(TwoSpecialArr[i], _RewardBigItem, int.Parse(ItemStrId[i]), int.Parse(ItemNumStr[i]));
            }
        }
        else if (ItemStrId.Length == 1)
        {
            // string.Split always returns at least one element, so this branch handles a field
            // holding a single id.
            if (!OneSpecialObj.activeSelf)
            {
                OneSpecialObj.SetActive(true);
            }
            if (TwoSpecialObj.activeSelf)
            {
                TwoSpecialObj.SetActive(false);
            }
            InstanceSObj(OneSpecialObj, _RewardBigItem, int.Parse(ItemStrId[0]), int.Parse(ItemNumStr[0]));
        }

    }

    /// <summary>
    /// Static so MinMiracleRewardCrossItem can reuse it. The parent's children are cleared first,
    /// so each slot holds exactly one item after the call. ismin is passed straight to
    /// MinMiracleRewardItem.InitReward, and a prefab without that component is added but left
    /// uninitialised.
    /// </summary>
    public static void InstanceSObj(GameObject parent, GameObject child, int itemId, int Num,bool ismin = false)
    {
        //清除已有的item
        NGUITools.ClearChildren(parent.transform);
        MinMiracleRewardItem itemObj = (NGUITools.AddChild(parent, child)).GetComponent<MinMiracleRewardItem>();

        if (itemObj != null)
        {
            itemObj.InitReward(itemId, Num, ismin);
        }
    }

    /// <summary>
    /// 普通奖励
    /// </summary>
    /// <param name="RewardStrArr"></param>
    /// <param name="RewardNumArr"></param>
    void SetCommonReward(string[] RewardStrArr, string[] RewardNumArr)
    {
        //清除已有Item
        NGUITools.ClearChildren(minItem.transform);
        // Old rows are removed first, so calling this again rebuilds the table rather than
        // appending to it.
        string[] ItemStrId = RewardStrArr;
        string[] ItemNumStr = RewardNumArr;
        // Rows of four, rounded up: 10 rewards give CeilToInt(2.5) = 3 rows.
        int rowCount = Mathf.CeilToInt(ItemStrId.Length / 4.0f);
        for (int i = 0; i < rowCount; i++)
        {
            // Each row starts at i*4 and would end at i*4+3. With 10 rewards, row 2 starts at 8
            // and would end at 11, which is at least 10, so it takes 10 - 8 = 2 items; rows 0 and
            // 1 take 4 each.
            int itemIndex = i * 4;
            int ItemIndexStep = itemIndex + 3;
            int overRun = 0;
            if (ItemIndexStep >= ItemStrId.Length)
            {
                overRun = ItemStrId.Length - itemIndex;
            }
            else
            {
                overRun = 4;
            }
            string[] strIdArr = new string[overRun];
            string[] strNumArr = new string[overRun];
            int nowIndex = 0;
            for (int j = itemIndex; j < itemIndex + overRun; j++)
            {
                strIdArr[nowIndex] = RewardStrArr[j];
                strNumArr[nowIndex] = RewardNumArr[j];
                nowIndex++;
            }
            MinMiracleRewardCrossItem minItemObj = (NGUITools.AddChild(minItem.gameObject, _RewardCrossItem)).GetComponent<MinMiracleRewardCrossItem>();
            // Row names are numbered from 1, e.g. "MinMiracleRewardCrossItem001" for the first
            // row.
            minItemObj.transform.name = "MinMiracleRewardCrossItem00" + (i + 1);
            minItemObj.InItRewardCross(strIdArr, strNumArr);
        }
        // The table layout is scheduled through CallDelay with zero delay rather than run inline,
        // so it happens after this method has added every row.
        CallDelay(() =>
            {
                minItem.Reposition();
            },0.0f);
    }


    public void ClickSpecialDown()
    {
        // Pressing the special-reward area opens a tip with text 2000175 anchored to this object;
        // releasing calls ClickSpecialsUp, which closes it.
        DesTipMgr.OnenTip("", ExlDataMgr.GetText(2000175),gameObject, new Vector3(-50, 120, 0f), false, true);

    }


    public void ClickSpecialsUp()
    {

        DesTipMgr.CloseTip();
    }



    /// <summary>
    /// 点击说明
    /// </summary>
    public void ClickCommonRewardDown()
    {
        // Same press-and-release tip as the special rewards, using text 2000176 at a lower offset.
        DesTipMgr.OnenTip("", ExlDataMgr.GetText(2000176), gameObject,new Vector3(-50, -150, 0f), false, true);
    }
    public void ClickCommonRewardUp()
    {

        DesTipMgr.CloseTip();
    }
   
    void Update()
    {
        
        // Runs every frame so the countdown label follows the clock.
        SetMinMiracleShowUpdate();
    } 

    void SetMinMiracleShowInfo()
    {
        if (pbRss == null)
        {
            return;
        }
        // An empty role name blanks the owner label. Otherwise the alliance tag is prefixed in
        // brackets when present, e.g. tag "ABC" and name "Lee" give "(ABC)Lee".
        if (pbRss.roleName == string.Empty)
        {
            mirHeard.minMiraclePlayer.text = string.Empty;
        }
        else
        {
            if (pbRss.allianceTag == string.Empty)
            {
                mirHeard.minMiraclePlayer.text = pbRss.roleName;
            }
            else
            {
                mirHeard.minMiraclePlayer.text = "(" + pbRss.allianceTag + ")" + pbRss.roleName;
            }
        }
        // States 3, 7 and 8 show red status text and state 6 shows green.
        if (pbRss.state == 3)
        {
            mirHeard.minMiracleStract.color = Color.red;
            MinMiracleStrctStr = ExlDataMgr.GetText(2000184);
        }
        else if (pbRss.state == 8)
        {
            mirHeard.minMiracleStract.color = Color.red;
            MinMiracleStrctStr = "关闭中";
        }
        else if (pbRss.state == 7)
        {
            mirHeard.minMiracleStract.color = Color.red;
            MinMiracleStrctStr = ExlDataMgr.GetText(2000185);
        }
        else if (pbRss.state == 6)
        {
            mirHeard.minMiracleStract.color = Color.green;
            MinMiracleStrctStr = ExlDataMgr.GetText(2000183);
        }
        mirHeard.minMiracleStract.text = MinMiracleStrctStr;

    }

    void SetMinMiracleShowUpdate()
    {
        if (pbRss != null)
        {
            // A wonder with allianceId 0 always counts down to wonderNextOpenTime, whatever its
            // state.
            if (pbRss.allianceId == 0)
            {
                // The server time is divided by 1000 before subtracting, and the frame delta is
                // also subtracted; the int cast truncates. For example wonderNextOpenTime 1000
                // with a server value of 900000 and a delta of 0.016 gives (int)99.984 = 99
                // seconds.
                int countSeconds = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeSeconds() / 1000 - RealTime.deltaTime); //防止服务器 与本地时钟不一样
                if (countSeconds <= 0)
                {
                    countSeconds = 0;
                    mirHeard.minMiracleTime.text = string.Empty;
                }
                else
                {
                    mirHeard.minMiracleTime.text = DateTimeExtend.ToDayHourMinuteSecondString(countSeconds);
                }
            }
            else if (pbRss.state == 6 || pbRss.state == 7)
            {
                // Owned wonders in state 6 or 7 use the same countdown formula as unowned ones.
                int countSeconds = (int)(pbRss.wonderNextOpenTime - Game.GetServerTimeSeconds() / 1000 - RealTime.deltaTime); //防止服务器 与本地时钟不一样

                if (countSeconds <= 0)
                {
                    mirHeard.minMiracleTime.text = string.Empty;
                }
                else
                {
                    mirHeard.minMiracleTime.text = DateTimeExtend.ToDayHourMinuteSecondString(countSeconds);
                }
            }
            else if (pbRss.state == 3)
            {
                InTime += RealTime.deltaTime;
                // State 3 counts down from targetTime - curTime, both taken from the stored
                // record, so the value changes only when pbRss is replaced through
                // InitMiracleRewardRss.
                int countSeconds = (int)(pbRss.targetTime - pbRss.curTime);
                if (countSeconds <= 0)
                {
                    countSeconds = 0;
                    mirHeard.minMiracleTime.text = string.Empty;
                }
                else
                {
                    // The same formatter as above, called in extension-method form.
                    mirHeard.minMiracleTime.text = countSeconds.ToDayHourMinuteSecondString();
                }
            }
            else if (pbRss.state == 8)
            {

            }

        }

    }


}
