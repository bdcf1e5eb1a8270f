/*
 * Keeps the player's timed boosts from the server in three static dictionaries keyed by boost id,
 * one each for item-use, title and vip boosts. It also keeps a separate BuffList of item-use
 * boosts that match a row in the Buff table. Init clears the dictionaries and refills them from a
 * full list, and UpdateBuffer applies one pushed boost; both route by type and then notify Game.
 * An end_time of 0 removes the id, and any other value adds or replaces it. Update prunes ended
 * entries and, for item-use boosts, pushes notices when one crosses one hour left or runs out;
 * those checks use the last frame's delta time, so they rely on Update running every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BufferMgr
{
    /// <summary>
    /// Item-use boosts that also have a Buff table row. Init does not clear this list and Update
    /// does not prune it. After an id has been added, any later update for that id replaces it,
    /// even one with end_time 0.
    /// </summary>
    public List<net_pb.PBBoostsLimitCount> BuffList = new List<net_pb.PBBoostsLimitCount>();
    /// <summary>
    /// Scratch list reused by TestAllBuffer, because a Dictionary cannot be changed while it is
    /// being enumerated.
    /// </summary>
    List<int> ids = new List<int>();

    [HideInInspector]
    public static Dictionary<int, net_pb.PBBoostsLimitCount> itemUserBuff = new Dictionary<int, net_pb.PBBoostsLimitCount>();
    public static Dictionary<int, net_pb.PBBoostsLimitCount> titleBuff = new Dictionary<int, net_pb.PBBoostsLimitCount>();
    public static Dictionary<int, net_pb.PBBoostsLimitCount> vipBuff = new Dictionary<int, net_pb.PBBoostsLimitCount>();

    float nowTime = 0f;
    float totalTime = 0f;

    Queue<net_pb.PBBoostsLimitCount> queue;

    /// <summary>
    /// The boost being merged into BuffList. It must be set before each call to BuffItemUpdate,
    /// which reads it instead of taking a parameter.
    /// </summary>
    net_pb.PBBoostsLimitCount NewBuff;

    /// <summary>
    /// Pruning runs first, so InitImplement only sees entries that have not passed their
    /// whole-second end.
    /// </summary>
    public void Update()
    {
        TestAllBuffer(itemUserBuff);
        TestAllBuffer(titleBuff);
        TestAllBuffer(vipBuff);

        InitImplement();
    }

    /// <summary>
    /// The dictionaries are cleared even when list is null, so a null list empties all three. Types
    /// other than the three enums are skipped, and Game.S2CBufferInit is raised in every case.
    /// </summary>
    public void Init(List<net_pb.PBBoostsLimitCount> list)
    {
        itemUserBuff.Clear();
        titleBuff.Clear();
        vipBuff.Clear();

        if(list != null)
        {
            foreach(net_pb.PBBoostsLimitCount buff in list)
            {
                switch(buff.type)
                {

                    case (int)BufferEnums.ITEM_USE:
                        AddOrUpdateItemUser(buff);
                        break;
                    case (int)BufferEnums.TITLE:
                        AddOrUpdateTitle(buff);
                        break;
                    case (int)BufferEnums.VIP:
                        AddOrUpdateVip(buff);
                        break;
                }
            }
        }

        Game.S2CBufferInit();
    }

    /// <summary>
    /// Replaces the BuffList record that has NewBuff's id. When there is none, NewBuff is appended
    /// only if GetBufferBol accepts it.
    /// </summary>
    public void BuffItemUpdate()
    {
        bool ifHave = false;
        foreach(var b in BuffList)
        {
            if(b.id == NewBuff.id)
            {
                BuffUpdate(b);
                ifHave = true;
                break;
            }
        }
        if(!ifHave)//-- 没有再添加
        {
            if(GetBufferBol())
            {
                BuffList.Add(NewBuff);
            }
        }
    }

    /// <summary>
    /// True when some Buff row's BoostsID equals NewBuff's id and NewBuff has both times set with
    /// end_time still ahead. For example, end_time 5000 passes against a current 4990 and fails
    /// against 5000. Null rows are skipped.
    /// </summary>
    bool GetBufferBol()
    {
        for(int i=0;i<= ExlDataMgr.Buff.GetRowCount(); i++)
        {
            ExlRow buff = ExlDataMgr.Buff.GetRowByIndex(i);
            if (buff != null)
            {
                if ((int)buff.GetRowField(ExlField_Buff.BoostsID) == NewBuff.id)
                {
                    if(NewBuff.begin_time>0 && NewBuff.end_time>0 && NewBuff.end_time>Game.GetServerTimeSeconds() / 1000)
                    {
                        return true;
                    }
                }                
            }
        }
        return false;
    }

    //buff的更新跟新推送
    void BuffUpdate(net_pb.PBBoostsLimitCount buffOnce)
    {
        // Removing the old record and appending NewBuff moves that boost to the end of BuffList.
        BuffList.Remove(buffOnce);
        BuffList.Add(NewBuff);

    }

    /// <summary>
    /// 添加或更新Buffer(不区分类型，统一添加或更新到指定容器中)
    /// </summary>
    /// <param name="buff"></param>
    public void AddOrUpdateBuffer(net_pb.PBBoostsLimitCount buff,Dictionary<int,net_pb.PBBoostsLimitCount> dict)
    {
        // Item-use boosts are merged into BuffList before the dictionary change. A null buff
        // leaves the dictionary untouched.
        if(buff != null && buff.type == (int)BufferEnums.ITEM_USE)
        {
            NewBuff = buff;
            BuffItemUpdate();
        }

        if (buff == null)
        {
            return;
        }
        //-- 删除
        if (buff.end_time == 0)
        {
            if(dict.ContainsKey(buff.id))
                dict.Remove(buff.id);
            return;
        }

        // Any other end_time inserts or overwrites, so a repeated id keeps only its latest record.
        if (dict.ContainsKey(buff.id))
        {
            dict[buff.id] = buff;
        }
        else
        {
            dict.Add(buff.id, buff);
        }
    }

    /// <summary>
    /// 添加或更新ITEM_USER
    /// </summary>
    /// <param name="buff"></param>
    public void AddOrUpdateItemUser(net_pb.PBBoostsLimitCount buff)
    {
        // Keeps BuffList in step before itemUserBuff changes.
        NewBuff = buff;
        BuffItemUpdate();

        if (buff != null)
        {
            //-- 删除
            if (buff.end_time == 0)
            {
                if (itemUserBuff.ContainsKey(buff.id))
                    itemUserBuff.Remove(buff.id);
                return;
            }

            if (itemUserBuff.ContainsKey(buff.id))
            {
                itemUserBuff[buff.id] = buff;
            }
            else
            {
                itemUserBuff.Add(buff.id, buff);
            }
        }
    }

    /// <summary>
    /// 添加或更新TITLE
    /// </summary>
    /// <param name="buff"></param>
    public static void AddOrUpdateTitle(net_pb.PBBoostsLimitCount buff)
    {
        if (buff!= null)
        {
            //-- 删除
            if (buff.end_time == 0)
            {
                if (titleBuff.ContainsKey(buff.id))
                    titleBuff.Remove(buff.id);
                return;
            }

            if (titleBuff.ContainsKey(buff.id))
            {
                titleBuff[buff.id] = buff;
            }
            else
            {
                titleBuff.Add(buff.id, buff);
            }
        }
    }

    /// <summary>
    /// 添加或更新VIP
    /// </summary>
    /// <param name="buff"></param>
    public void AddOrUpdateVip(net_pb.PBBoostsLimitCount buff)
    {
        if (buff != null)
        {
            //-- 删除
            if (buff.end_time == 0)
            {
                if (vipBuff.ContainsKey(buff.id))
                    vipBuff.Remove(buff.id);
                return;
            }

            if (vipBuff.ContainsKey(buff.id))
            {
                vipBuff[buff.id] = buff;
            }
            else
            {
                vipBuff.Add(buff.id, buff);
            }
        }
    }

    /// <summary>
    /// Any type other than item-use or vip, unknown ones included, goes to titleBuff.
    /// Game.S2CBuffUpdate is raised after the change.
    /// </summary>
    public void UpdateBuffer(net_pb.PBBoostsLimitCount buff)
    {
        if(buff.type == (int)BufferEnums.ITEM_USE)
        {
            AddOrUpdateItemUser(buff);
        }
        else if(buff.type == (int)BufferEnums.VIP)
        {
            AddOrUpdateVip(buff);
        }
        else
        {
            AddOrUpdateTitle(buff);
        }
        Game.S2CBuffUpdate();
    }

    /// <summary>
    /// 清除过期Buffer(外部调用一次)
    /// </summary>
    public void TestAllBuffer(Dictionary<int, net_pb.PBBoostsLimitCount> buff)
    {
        // Expired ids are collected first and removed after the enumeration. An entry expires once
        // the truncated server seconds exceed its end_time: end_time 100 survives at 100.9 and is
        // removed at 101.
        ids.Clear();

        foreach(var pair in buff)
        {
            int cur_time = (int)(Game.GetServerTimeSeconds() / 1000);
            if(cur_time > pair.Value.end_time)
            {
                ids.Add(pair.Key);
            }
        }

        foreach(var id in ids)
        {
            buff.Remove(id);
        }
    }

    /// <summary>
    /// Checks only itemUserBuff, not title or vip boosts.
    /// </summary>
    public bool IsContainsBuff(BoostsEnum boosts)
    {
        if(itemUserBuff.ContainsKey((int)boosts))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// False while any of the three SENLIN item boosts is present.
    /// </summary>
    public bool IsCanTeleportToSenLin()
    {
        if (itemUserBuff.ContainsKey((int)BoostsEnum.BOOST_SENLIN_3) || itemUserBuff.ContainsKey((int)BoostsEnum.BOOST_SENLIN_2) || itemUserBuff.ContainsKey((int)BoostsEnum.BOOST_SENLIN_1))
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Only BOOST_SENLIN_3 counts here.
    /// </summary>
    public bool IsMyCityInProtect()
    {
        if (itemUserBuff.ContainsKey((int)BoostsEnum.BOOST_SENLIN_3))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A null buff is ignored; otherwise its id is removed when present.
    /// </summary>
    public void Remove(Dictionary<int, net_pb.PBBoostsLimitCount> buffer, net_pb.PBBoostsLimitCount buff)
    {
        if(buff != null)
        {
            Remove(buffer, buff.id);
        }
    }

    public void Remove(Dictionary<int, net_pb.PBBoostsLimitCount> buff,int id)
    {
        if(buff.ContainsKey(id))
        {
            buff.Remove(id);
        }
    }

    /// <summary>
    /// Scans the values rather than indexing, but because keys are ids at most one value matches.
    /// Returns null when nothing matches or the type is not one of the three.
    /// </summary>
    public static net_pb.PBBoostsLimitCount GetBufferByID(int id,BufferEnums type)
    {
        net_pb.PBBoostsLimitCount buff = null;
        switch(type)
        {
            case BufferEnums.ITEM_USE:
                if(itemUserBuff != null)
                {
                    foreach(var b in itemUserBuff.Values)
                    {
                        if(b.id == id)
                        {
                            buff = b;
                        }
                    }
                }
                break;
            case BufferEnums.TITLE:
                if(titleBuff != null)
                {
                    foreach(var b in titleBuff.Values)
                    {
                        if (b.id == id)
                        {
                            buff = b;
                        }
                    }
                }
                break;
            case BufferEnums.VIP:
                if(vipBuff != null)
                {
                    foreach(var b in vipBuff.Values)
                    {
                        if(b.id == id)
                        {
                            buff = b;
                        }
                    }
                }
                break;
        }

        return buff;
    }

    /// <summary>
    /// Adds the count of every boost with this id across the three dictionaries, each holding at
    /// most one per id. For example, item-use 10 plus vip 5 gives 15; no match gives 0.
    /// </summary>
    public static int GetSumValueByID(int id)
    {
        int num = 0;

        if(itemUserBuff != null)
        {
            foreach (var buff in itemUserBuff.Values)
            {
                if (buff.id == id)
                {
                    num = num + buff.count;
                }
            }
        }

        if(titleBuff != null)
        {
            foreach(var buff in titleBuff.Values)
            {
                if(buff.id == id)
                {
                    num = num + buff.count;
                }
            }
        }

        if(vipBuff != null)
        {
            foreach(var buff in vipBuff.Values)
            {
                if(buff.id == id)
                {
                    num = num + buff.count;
                }
            }
        }

        return num;
    }


    /// <summary>
    /// Itemuser buff 到时间的提示，目前只支持1小时提示,出现问题发现是会返回出去的
    /// </summary>
    void InitImplement()
    {
        if (itemUserBuff != null)
        {
            // Iterates a copy of the values because SendMessageByEndTime may remove an entry from
            // itemUserBuff.
            foreach (net_pb.PBBoostsLimitCount buff in new List<net_pb.PBBoostsLimitCount>(itemUserBuff.Values))
            {
                SendMessageByEndTime(buff);
            }
        }
    }

    void SendMessageByEndTime(net_pb.PBBoostsLimitCount buff)
    {
        // Seconds left, negative once a boost is past its end; lastTime is the figure one frame
        // earlier, so each threshold is met once when it is crossed.
        nowTime = (float)(buff.end_time - Game.GetServerTimeSeconds() / 1000.0);
        float lastTime = nowTime + RealTime.deltaTime;
        // For example, 3600.02 seconds left last frame and 3599.99 now pushes the one-hour notice
        // once.
        if (lastTime > 3600 && nowTime <= 3600)
        {
            MessageTotalMgr.Instance.PushMessage((int)MessageType.MsgVipStart, false, new object[] { buff.id });
        }
        // TestAllBuffer removes an entry only a whole second past end_time, so unless a frame
        // spans more than a second, the crossing frame reaches here. The end notice is pushed, the
        // server is told, and the entry leaves itemUserBuff; BuffList is not touched.
        if (lastTime > 0 && nowTime <= 0)
        {
            MessageTotalMgr.Instance.PushMessage((int)MessageType.MsgVipEnd, false, new object[] { buff.id });
            GameSendMsg.C2SBuffTimeEnd();

            if (itemUserBuff.ContainsKey(buff.id))
            {
                itemUserBuff.Remove(buff.id);
            }
        }
    }

    /// <summary>
    /// Uses the first row whose BoostsID matches: true when its IfShow is nonzero. The search stops
    /// at that row, and returns false when no row matches.
    /// </summary>
    public static bool GetIfShowByBoostsID(int id)
    {
        for (int index = 0; index < ExlDataMgr.Buff.GetRowCount(); index++)
        {
            ExlRow buffRow = ExlDataMgr.Buff.GetRowByIndex(index);
            if ((int)buffRow.GetRowField(ExlField_Buff.BoostsID) == id)
            {
                if ((int)buffRow.GetRowField(ExlField_Buff.IfShow) != 0)
                {
                    return true;
                }
                break;
            }
        }
        return false;
    }
}
