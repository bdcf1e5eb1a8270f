/*
 * Keeps the product table (payItemList), the server's reward records (PayRewardList) and the ids
 * of month cards the player has bought. From these it derives PayMonthRewardList: month-card
 * records (specialGoods 3) not yet bought. The reward-list message and the bought-ids message can
 * arrive in either order; each rebuilds the month list from what the other stored, then raises its
 * own Game event. The other members are linear lookups by product ID, reward id or group.
 */
using System.Collections.Generic;

/// <summary>
/// UI 充值管理
/// </summary>
public class PayMgr
{
    public bool isAssignFinishBySDK = false;//标记SDK初始化是否结束
    public bool isAssignFinishByServer = false;//标记服务器初始化是否结束
    public bool isAssignFinishBySDKCount = false;//标记SDK商品数据验证是否结束
    public bool isAssignFinishByCount = false;//标记发起充值验证是否结束

    /// <summary>
    /// UIPayLists
    /// </summary>
	private List<Product_Pay> _payItemList = new List<Product_Pay>();
    public List<Product_Pay> payItemList
    {
        get { return _payItemList; }
        set { _payItemList = value; }
    }

    private List<net_pb.S2CPayReward> _payRewardList = new List<net_pb.S2CPayReward>();
    public List<net_pb.S2CPayReward> PayRewardList
    {
        get { return _payRewardList; }
        set { _payRewardList = value; }
    }

    private List<net_pb.S2CPayReward> _payMonthRewardList = new List<net_pb.S2CPayReward>();
    public List<net_pb.S2CPayReward> PayMonthRewardList
    {
        get { return _payMonthRewardList; }
    }

    private List<int> _havaBuyMonthRewardList = new List<int>();
    public List<int> HavaBuyMonthRewardList
    {
        get { return _havaBuyMonthRewardList; }
    }

    /// <summary>
    /// 获取商品详细信息
    /// </summary>
    /// <returns>The product item.</returns>
    /// <param name="ID">I.</param>
    public Product_Pay getProductItem(string ID)
    {
        // Linear search by string equality that returns the first match. Null means the ID is
        // absent, which callers treat as having no table data.
        for (int i = 0; i < payItemList.Count; i++)
        {
            if (ID == payItemList[i].GetProductID())
            {
                return payItemList[i];
            }
        }
        return null;
    }



    public void S2CPayRewardList(net_pb.S2CPayRewards payRewards)
    {
        if (_payRewardList != null)
        {
            // The whole list is replaced with the message's records.
            _payRewardList = payRewards.payReward;
        }
        // Cleared so a repeated message rebuilds the month-card list from scratch.
        if (_payMonthRewardList != null && _payMonthRewardList.Count > 0) //如果不为空，则表示是重新请求
        {
            _payMonthRewardList.Clear();
        }
        // With a bought list, only unbought month cards are kept, and CheckIsHave keeps the same
        // id from being added twice. For example, month cards 5 and 7 with bought [5] give [7].
        if (_havaBuyMonthRewardList != null && _havaBuyMonthRewardList.Count > 0)
        {
            for (int i = 0; i < _payRewardList.Count; i++)
            {
                if (_payRewardList[i].specialGoods == 3) //月卡类
                {
                    bool isHave = false;
                    for (int ii = 0; ii < _havaBuyMonthRewardList.Count; ii++)
                    {
                        if (_havaBuyMonthRewardList[ii] == _payRewardList[i].id)
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave) //当前玩家没购买
                    {
                        // GetPayRewardById returns the first record with that id, so when ids are
                        // duplicated, the first record is added.
                        var item = GetPayRewardById(_payRewardList[i].id);
                        if (item != null && !CheckIsHave(item))
                        {
                            _payMonthRewardList.Add(item);
                        }
                    }
                }
            }
        }
        else
        {
            // Without a bought list, every non-null month card is listed.
            for (int i = 0; i < _payRewardList.Count; i++)
            {
                if (_payRewardList[i] != null && _payRewardList[i].specialGoods == 3)
                {
                    _payMonthRewardList.Add(_payRewardList[i]);
                }
            }
        }


        //更新显示
        Game.S2COnPayReward();

    }

    /// <summary>
    /// 根据ID获取月卡信息
    /// </summary>
    /// <param name="id">月卡Id</param>
    /// <returns></returns>
    public net_pb.S2CPayReward GetPayRewardById(int id)
    {
        if (_payRewardList == null) return null;

        for (int i = 0; i < _payRewardList.Count; i++)
        {
            if (_payRewardList[i] != null && id == _payRewardList[i].id)
            {
                return _payRewardList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 得到月卡的
    /// </summary>
    /// <param name="list"></param>
    public void InitMonthReward(net_pb.PBInts list)
    {
        if (_havaBuyMonthRewardList != null)
        {
            // The bought ids are replaced by the message's ids before the month list is rebuilt
            // against them.
            _havaBuyMonthRewardList = list.ids;
        }

        if (_payMonthRewardList != null && _payMonthRewardList.Count > 0)
        {
            _payMonthRewardList.Clear();
        }

        // Rebuilds and raises S2CMonthReward only when reward records exist; otherwise the month
        // list stays empty. Unlike S2CPayRewardList, there is no duplicate check here.
        if (_payRewardList != null && _payRewardList.Count > 0)
        {
            for (int i = 0; i < _payRewardList.Count; i++)
            {
                if (_payRewardList[i].specialGoods == 3)//月卡类
                {
                    bool isHave = false;
                    for (int ii = 0; ii < _havaBuyMonthRewardList.Count; ii++)
                    {
                        if (_havaBuyMonthRewardList[ii] == _payRewardList[i].id)
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave) //当前玩家没购买
                    {
                        var item = GetPayRewardById(_payRewardList[i].id);
                        if (item != null)
                        {
                            _payMonthRewardList.Add(item);
                        }
                    }
                }
            }
            Game.S2CMonthReward();
        }

    }

    /// <summary>
    /// 通过 PayId 获得月卡S2CPayReward
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public net_pb.S2CPayReward GetPayMonthRewardByPayId(int id)
    {
        // Searches only the derived month list, so the id of a bought card or of a non-month-card
        // record returns null.
        if (_payMonthRewardList != null)
        {
            for (int i = 0; i < _payMonthRewardList.Count; i++)
            {
                if (_payMonthRewardList[i].id == id)
                {
                    return _payMonthRewardList[i];
                }
            }
        }
        return null;
    }


    /// <summary>
    /// 通过PayId ， 判断月卡中是否有这个月卡
    /// </summary>
    /// <param name="id">Pay id</param>
    /// <returns></returns>
    public bool CheckIsHaveByPayId(int id)
    {
        if (_payMonthRewardList != null)
        {
            for (int i = 0; i < _payMonthRewardList.Count; i++)
            {
                if (_payMonthRewardList[i].id == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 根据 MonthPayId 判断玩家是否购买过某个月卡
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckHavePayIdInPayMonthRewardList(int id)
    {
        // Searches the bought-id list, so it reports whether the player has bought that month
        // card.
        if (_havaBuyMonthRewardList != null)
        {
            for (int i = 0; i < _havaBuyMonthRewardList.Count; i++)
            {
                if (_havaBuyMonthRewardList[i] == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 月卡中是否有Group 的月卡
    /// </summary>
    /// <param name="groupId"></param>
    /// <returns></returns>
    public net_pb.S2CPayReward GetPayRewardByGroupId(int groupId)
    {
        // Searches all reward records, not only month cards, and returns the first one with that
        // payGroup.
        for (int i = 0; i < _payRewardList.Count; i++)
        {
            if (_payRewardList[i] != null && _payRewardList[i].payGroup == groupId)
            {
                return _payRewardList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True when a record with the same id is already in the month list; used to avoid duplicates
    /// while rebuilding it.
    /// </summary>
    private bool CheckIsHave(net_pb.S2CPayReward info)
    {
        if (_payMonthRewardList != null)
        {
            for (int i = 0; i < _payMonthRewardList.Count; i++)
            {
                if (_payMonthRewardList[i].id == info.id)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
