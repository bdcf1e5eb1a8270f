/*
 * Builds client-to-server requests and hands them to Game.ClientNetWork. Most methods copy their
 * arguments into a net_pb message and pass it with a C2S_ActionEnumEnum action code to
 * SendNetMessage, or send only the code through SendNetEmptyMessage, and return that call's bool
 * unchanged. The class keeps no fields, so calls can come in any order. Many requests reuse
 * generic holders such as PBInt, PBIntKeyValue or PBLongKeyValue, and the meaning of key and value
 * is set by the action code. A few methods also change client state before sending: the time-queue
 * methods delete or shorten queues held by Game.ClientControlMgr, the guide method can finish a
 * guide quest, and others play march sounds, open LittleLoading or move the city view.
 */
using System.Collections.Generic;
using System;
using net_pb;
using UnityEngine;


public class GameSendMsg
{
    //领主相关
    //取回援军
    public static bool C2SWonderSendHome(int marchId)
    {
        // The march id travels alone in a PBInt. The bool returned is SendNetMessage's own result,
        // passed back without being checked.
        PBInt PBData = new PBInt();
        PBData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEND_WONDER_REINFORCE_HOME, PBData);
    }

    //设置称号
    public static bool C2SSetTitle(long userId, long roleId, string roleName, int titleId)
    {
        // All four arguments are copied as given, with no checks on the client. A null roleName is
        // placed in the message as is.
        C2SSetTitle PBData = new C2SSetTitle();
        PBData.userId = userId;
        PBData.roleId = roleId;
        PBData.roleNname = roleName;
        PBData.title = titleId;
        return Game.ClientNetWork.SendNetMessage<C2SSetTitle>(C2S_ActionEnumEnum.C2S_SET_TITLE, PBData);
    }

    //获得所有称号信息
    public static bool C2SGetTitles()
    {
        // Sends only the action code, with no body. The return value is just the send result; no
        // title data comes back through this call.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_TITLES);
    }

    //显示世界奇迹界面
    public static bool C2SGetWonderMarchs()
    {
        // Uses the same empty-body pattern as C2SShowWonderInfo below, with the marches action
        // code instead.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_WONDER_MARCHES);
    }

    //显示世界奇迹界面
    public static bool C2SShowWonderInfo()
    {
        // Sends no payload, so the request carries nothing but the action code.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SHOW_WONDER);
    }
    //编制

    public static bool C2SEquipmentSwitch(int panelId)
    {
        // Copies panelId into a PBInt for C2S_EQUIP_PANEL_EXCHANGE. The client does not check
        // whether the id is valid.
        PBInt PBData = new PBInt();
        PBData.value = panelId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_PANEL_EXCHANGE, PBData);
    }

    /// <summary>
    /// Uses a slot-and-item pair. The key holds grilleId and the value holds equipId, matching the
    /// parameter order.
    /// </summary>
    public static bool C2SEquipmentPuton(int grilleId, int equipId)
    {
        // PBIntKeyValue is the same holder used by the combine and advance requests below; only
        // the action code tells the server which pair it is reading.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = grilleId;
        PBData.value = equipId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_PUTON, PBData);
    }

    /// <summary>
    /// Removing equipment goes by slot alone. No item id is sent, unlike C2SEquipmentPuton.
    /// </summary>
    public static bool C2SEquipmentPutoff(int grilleId)
    {
        PBInt PBData = new PBInt();
        PBData.value = grilleId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_PUTOFF, PBData);
    }

    /// <summary>
    /// Key and value are passed straight through. Their meaning comes from the C2S_EQUIP_CONBINE
    /// handler, not from anything on the client.
    /// </summary>
    public static bool SendC2S_EQUIP_CONBINE(int key, int value)
    {
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = key;
        PBData.value = value;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_CONBINE, PBData);
    }

    /// <summary>
    /// The key is the equipment id and the value is the operation type, both sent unchanged.
    /// </summary>
    public static bool C2SEquipmentAdvance(int equipId, int operatetype)
    {
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = equipId;
        PBData.value = operatetype;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_ADVANCE, PBData);
    }

    ////////////////////////////////////////////////////////////////////////////
    // 许愿
    ///////////////////////////////////////////////////////////////////////////
    public static bool C2SWish(int mode , float perValue)
    {
        // perValue is a float and is copied into per without rounding or any range check.
        C2SWish PBData = new C2SWish();
        PBData.mode = mode;
        PBData.per = perValue;
        return Game.ClientNetWork.SendNetMessage<C2SWish>(C2S_ActionEnumEnum.C2S_WISH, PBData);
    }

    /// <summary>
    /// BoxID goes into the location field. force defaults to false, so callers that leave it out
    /// send the non-forced form.
    /// </summary>
    public static bool C2SWishBox(int mode, int BoxID ,bool force = false)
    {
        C2SGainWishBox PBData = new C2SGainWishBox();
        PBData.mode = mode;
        PBData.location = BoxID;
        PBData.force = force;
        return Game.ClientNetWork.SendNetMessage<C2SGainWishBox>(C2S_ActionEnumEnum.C2S_WISH_BOX, PBData);
    }

    public static bool C2SGetLotteryInfo()
    {
        // Sends an empty-body request; the info comes back, if at all, in a separate server
        // message.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_WISH_INFO);
    }

    public static bool C2SUnlockLottery()
    {
        // Sends an empty-body request for the unlock, with no argument saying what to unlock.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_WISH_UNLOCK);
    }

    //领取连续登陆奖励
    public static bool C2SGetLoginReward(int id)
    {
        // The reward id is sent as is. Ids already claimed are not filtered out on the client.
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD, PBData);
    }
    public static bool GetKingID(int ServerId)
    {

        // ServerId is the only payload, wrapped in a PBInt like the other single-int requests.
        PBInt PBData = new PBInt();
        PBData.value = ServerId ;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_KING_ID, PBData);
    
    }

    //战术相关
    //获取准备中的军队数据
    public static bool C2SGetAlertPrepareArmy()
    {
        // Sends an empty-body request; the army data returns through the server's own message, not
        // this bool.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_PREPARE);
    }
    //战术演示
    public static bool C2SShowFight(int FightId)
    {
        // LittleLoading.Open(3f) runs before the message is built, so it is opened even if the
        // send then fails. C2SForMationAircraftCarrier, C2SChangFormationState, C2SGoAllOutState,
        // C2SAutoDefenceState and C2SIsFristPeaceTime open it the same way.
        LittleLoading.Open(3f);
        PBInt PBData = new PBInt();
        PBData.value = FightId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT, PBData);
    }
    //布阵
    //战舰
    public static bool C2SForMationWarShip(int FormationId, List<C2SFormationWarshipArrange> WarShipList)
    {
        // AddRange copies the caller's list entries into warshipId. An empty list sends the
        // formation id with no warship entries.
        C2SWarshipArrange PBData = new C2SWarshipArrange();
        PBData.id = FormationId;
        PBData.warshipId.AddRange(WarShipList);
        return Game.ClientNetWork.SendNetMessage<C2SWarshipArrange>(C2S_ActionEnumEnum.C2S_ARRANGE_FORMATION_WARSHIP, PBData);
    }
    //航母
    public static bool C2SForMationAircraftCarrier(int FormationId, int CVID)
    {
        // Like C2SShowFight, this opens LittleLoading first. The key holds the formation id and
        // the value holds the carrier id.
        LittleLoading.Open(3f);
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = FormationId;
        PBData.value = CVID;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ARRANGE_AIRCRAFTCARRIER, PBData);
    }


    //自动兵
    public static bool C2SAutoAddFormation(int FormationId)
    {
        // Sends the formation id to C2S_ARRANGE_AUTO_CREEPS; C2SAutoCutFormation sends the same
        // payload to a different action.
        PBInt PBData = new PBInt();
        PBData.value = FormationId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ARRANGE_AUTO_CREEPS, PBData);
    }
    //清空
    public static bool C2SAutoCutFormation(int FormationId)
    {
        // Same PBInt payload as C2SAutoAddFormation; only the action code differs.
        PBInt PBData = new PBInt();
        PBData.value = FormationId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CANCLE_WARSHIP, PBData);
    }
    //切换布阵状态
    public static bool C2SChangFormationState(int formationId)
    {
        // Opens LittleLoading before sending, as C2SShowFight does.
        LittleLoading.Open(3f);
        PBInt PBData = new PBInt();
        PBData.value = formationId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_FORMATION_UPDATE_STATE, PBData);
    }
    //全体出击
    public static bool C2SGoAllOutState(int state)
    {
        // The state int is passed through without a range check.
        LittleLoading.Open(3f);
        PBInt PBData = new PBInt();
        PBData.value = state;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHANGE_ALL_OUT, PBData);
    }
    //自动防御
    public static bool C2SAutoDefenceState(int state)
    {
        // Same shape as C2SGoAllOutState, with the auto-defence action code.
        LittleLoading.Open(3f);
        PBInt PBData = new PBInt();
        PBData.value = state;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHANGE_AUTO_DEFNED, PBData);
    }


    public static bool C2SIsFristPeaceTime()
    {
        // This is the only empty-body request in the class that also opens LittleLoading before
        // sending.
        LittleLoading.Open(3f);
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_IS_FIRST_PEACE_TIME);
    }
    //邮件搜素
    public static bool C2SMailSearch(string str)
    {
        // The search text is sent unchanged, so trimming or length limits are up to the caller.
        PBString SearchInfo = new PBString();
        SearchInfo.value = str;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_MAIL_SEARCH, SearchInfo);
    }
    //邮件分享
    public static bool C2SShareMail(long roleid, long mailid)
    {
        // The key holds the role id and the value holds the mail id.
        PBLongKeyValue PBData = new PBLongKeyValue();
        PBData.key = roleid;
        PBData.value = mailid;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_SHARE_OPEN, PBData);
    }
    ////////////////////////////////////////////////////////////////////////////
    // 重输相关信息
    // 采集、跟踪、行军等信息
    ////////////////////////////////////////////////////////////////////////////

    public static bool C2SReloadTrackInfo()
    {
        // C2SReloadTrackInfo, C2SReloadMyMarchsInfo and C2SReloadTimeQueueInfo each send a single
        // empty-body request that asks the server to resend one kind of state.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RELOAD_TRACK);
    }

    public static bool C2SReloadMyMarchsInfo()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RELOAD_MARCHES);
    }

    public static bool C2SReloadTimeQueueInfo()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RELOAD_TIME_QUEUE);
    }

    /// <summary>
    /// Sends a bodiless keep-alive request; nothing here tracks a reply.
    /// </summary>
    public static bool C2SGamePing()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_PING_ALIVE);
    }

    public static bool C2SMarketHelpTime(long userId, long roleId)
    {
        // The key holds the user id and the value holds the role id, the same order used by
        // GetOtherRoleHeroInfo and GetOtherRoleBoosts.
        PBLongKeyValue PBData = new PBLongKeyValue();
        PBData.key = userId;
        PBData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_RSSHELP_TIME, PBData);
    }

    //邮件加载更多
    public static bool C2SMailLoadMore(int type, int count)
    {
        // The key holds the mail type and the value holds the count to load.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = type;
        PBData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_LOAD_MORE, PBData);
    }

    public static bool C2SLoadMoreGroup(int group, long argId, int count)
    {
        // argId is a long while group and count are ints. The three go into group, arg and num.
        C2SMailGroupLoad loadGroup = new C2SMailGroupLoad();
        loadGroup.group = group;
        loadGroup.arg = argId;
        loadGroup.num = count;
        return Game.ClientNetWork.SendNetMessage<C2SMailGroupLoad>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_LOAD_MORE, loadGroup);
    }

    //行军加速
    public static bool C2SMarchSpeedUp(int marchId, int itemId)
    {
        // The message's key is the item id and its value is the march id. This is the reverse of
        // the parameter order, so handlers must read key as the item.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = itemId;
        PBData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MARCH_SPEED_UP, PBData);
    }
    
    //地图路径标记
    public static bool C2SBookMarkAdd(string name,int type,int x,int y)
    {
        // Builds the map point first, then the bookmark. id is never set here, unlike in
        // C2SBookMarkEdit, so it stays at its default in the add request.
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        C2SBookMarkInfo bookMark = new C2SBookMarkInfo();
        bookMark.name = name;
        bookMark.point = p;
        bookMark.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_ADD, bookMark);
    }

	//地块分享
    public static bool C2SShareLand(int type, string value,int level, int x, int y )
    {
        // Reuses the bookmark-style layout, but in a C2SSharePoint message that adds value and
        // level alongside type and point.
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        C2SSharePoint bookMark = new C2SSharePoint();
        bookMark.point = p;
        bookMark.type = type;
        bookMark.value = value;
		bookMark.level = level;
        return Game.ClientNetWork.SendNetMessage<C2SSharePoint>(C2S_ActionEnumEnum.C2S_SHARE_POINT, bookMark);
    }
	
    /// <summary>
    /// Builds the same C2SBookMarkInfo as C2SBookMarkAdd, but also sets id so the request refers to
    /// an existing bookmark.
    /// </summary>
    public static bool C2SBookMarkEdit(int id,string name, int type, int x, int y)
    {
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        C2SBookMarkInfo bookMark = new C2SBookMarkInfo();
        bookMark.id = id;
        bookMark.name = name;
        bookMark.point = p;
        bookMark.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_EDIT, bookMark);
    }
    public static bool C2SBookMarkDelete(int id)
    {
        // Deleting needs only the bookmark id.
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BOOKMARK_DELETE, PBData);
    }
    public static bool C2SBookMarkInfo()
    {
        // Sends an empty-body request for the full bookmark list.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_BOOKMARK_INFOS);
    }
    ////////////////////////////////////////////////////////////////////////////
    // 野蛮人攻击相关消息
    // 找到最近的野蛮人队列、清除指定的野蛮人、保护指定范围内的野蛮人队列
    // 发送野蛮人攻击指令
    ///////////////////////////////////////////////////////////////////////////

    public static bool C2SPirateTime(int x, int y)
    {
        // The PBPoint is itself the whole message; no wrapper type is used.
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_CD, p);
    }

    //击败一个海盗，发送海盗计时结束的消息
    public static bool C2SPirateTimeEnd(int x, int y)
    {
        // Logs before building the point, so the log line appears even if the send fails.
        GameDebug.Log("发送时间到了", "MyDebug=");
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_FINISH_CD, p);
    }
    //发送多个海盗开启保护关闭的请求
    public static bool C2SPiratesTimeEnd(List<PBPoint> info)
    {
        // Sends every point in the list in one C2SPirateStateCDs message, instead of one
        // C2SPirateTimeEnd per point. An empty list sends a message with no points.
        GameDebug.Log("一堆海盗结束时间到了", "MyDebug=");
        C2SPirateStateCDs p = new C2SPirateStateCDs();
        p.points.AddRange(info);
        return Game.ClientNetWork.SendNetMessage<C2SPirateStateCDs>(C2S_ActionEnumEnum.C2S_PIRATES_FINISH_CDS, p);
    }
    public static bool C2SPointAndType(int x, int y, int targetx, int targety, int starttime, int level, int num, int type)
    {
        // The debug line is written before any message field is filled.
        GameDebug.Log("攻击我的海盗基地的点 : " + x + "," + y + " target : " + targetx + "," + targety + " level : " + level + " Type:" + type, "MyDebug=");
        PBPoint p = new PBPoint();
        PBPoint targetP = new PBPoint();

        // Two separate PBPoint objects are needed because origin and target are distinct fields of
        // C2SPirate.
        p.x = x;
        p.y = y;
        targetP.x = targetx;
        targetP.y = targety;

        // starttime, level, num and type are copied unchanged. starttime is an int here, not a
        // long.
        C2SPirate sendInfo = new C2SPirate();
        sendInfo.origin = p;
        sendInfo.targe = targetP;
        sendInfo.startTime = starttime;
        sendInfo.level = level;
        sendInfo.num = num;
        sendInfo.type = type;
        return Game.ClientNetWork.SendNetMessage<C2SPirate>(C2S_ActionEnumEnum.C2S_PIRATE_ATTACK, sendInfo);
    }

    //在我被海盗和现实列表里面跟新了海盗的数量
    public static bool C2SPirateWantedUpdate(int num, int pirateid)
    {
        // The key holds num and the value holds pirateid.
        PBIntKeyValue point = new PBIntKeyValue();
        point.key = num;
        point.value = pirateid;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_PIRATE_WANTED_UPDATE, point);
    }

    //获取自己周围的海盗
    public static bool C2SGetPirates(int range)
    {
        // The range is sent as a plain int, and the client applies no bound to it.
        PBInt point = new PBInt();
        point.value = range;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_RANGE_PIRATES, point);
    }
    ////////////////////////////////////////////////////////////////////////////
    // 邮件相关
    // 发送邮件、打开邮件、删除邮件、领取奖励
    ///////////////////////////////////////////////////////////////////////////

    public static bool MailSend(int type, long toRoleId, string title, string content)
    {
        // toRoleId goes into receviceId. Title and content are sent unchecked, so empty strings
        // are allowed through.
        C2SSendMail mail = new C2SSendMail();
        mail.type = type;
        mail.receviceId = toRoleId;
        mail.title = title;
        mail.content = content;
        return Game.ClientNetWork.SendNetMessage<C2SSendMail>(C2S_ActionEnumEnum.C2S_MAIL_SEND, mail);
    }

    public static bool MailOpen(long Mid)
    {
        // The mail id is a long and goes in a PBLong, as do the other single-mail requests below.
        PBLong PBData = new PBLong();
        PBData.value = Mid;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_OPEN, PBData);
    }

    public static bool MailDeleteOnce(int Type, List<long> MailToggleList)
    {
        // mail_id has to be created before the loop writes into PBData.mail_id.ids. Ids are copied
        // one by one, so an empty list sends a request with no ids, and later changes to the
        // caller's list do not reach the message.
        C2SDeleteMail PBData = new C2SDeleteMail();
        PBData.mail_id = new PBLongs();
        PBData.type = Type;
        foreach (var m in MailToggleList)
        {
            PBData.mail_id.ids.Add(m);
        }
        return Game.ClientNetWork.SendNetMessage<C2SDeleteMail>(C2S_ActionEnumEnum.C2S_MAIL_DELETE, PBData);
    }

    public static bool MailDeleteAll(int Type)
    {
        // Deletes by mail type only; no ids are sent.
        PBInt PBData = new PBInt();
        PBData.value = Type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_DElETEALL, PBData);
    }
    public static bool MailDeleteGroup(int mailType, List<PBIntLongKeyValue> groups)
    {
        // Each PBIntLongKeyValue is added as the same object the caller holds, not a copy. An
        // empty list sends only the type.
        C2SMailGroupsDelete PBData = new C2SMailGroupsDelete();
        PBData.type = mailType;
        foreach (var group in groups)
        {
            PBData.entry.Add(group);
        }
        return Game.ClientNetWork.SendNetMessage<C2SMailGroupsDelete>(C2S_ActionEnumEnum.C2S_MAIL_GROUPS_DELETE, PBData);
    }

    public static bool C2S_MailJoinAlliance(long mailId, long allianceId)
    {
        // The key holds the mail id and the value holds the alliance id.
        PBLongKeyValue key = new PBLongKeyValue();
        key.key = mailId;
        key.value = allianceId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_ALLIANCE_JOIN, key);
    }

    public static bool C2S_MailOpenAll2( int groupId, long argId)
    {
        // Same key/value layout as MailGroupOpen, sent with the open-all action for one group.
        PBIntLongKeyValue key = new PBIntLongKeyValue();
        key.key = groupId;
        key.value = argId;
        return Game.ClientNetWork.SendNetMessage<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN_ALL, key);
    }

    public static bool MailOpenAll(int Type)
    {
        // Opens every mail of one type; the type is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = Type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_OPENALL, PBData);
    }

    public static bool MailCancelSave(long id)
    {
        // MailCancelSave and MailSave send the same PBLong shape and differ only in action code.
        PBLong PBData = new PBLong();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_CANCEL_SAVE, PBData);
    }

    public static bool MailSave(long id)
    {
        PBLong PBData = new PBLong();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_SAVE, PBData);
    }

    public static bool MailInit(int type)
    {
        // The type goes to C2S_MAIL_BOX_OPEN, the action that loads one mailbox.
        PBInt PBData = new PBInt();
        PBData.value = type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_BOX_OPEN, PBData);
    }

    public static bool MailGroupOpen(int groupId, long argId)
    {
        // The key holds the group id and the value holds the long argument, in a
        // PBIntLongKeyValue.
        PBIntLongKeyValue key = new PBIntLongKeyValue();
        key.key = groupId;
        key.value = argId;
        return Game.ClientNetWork.SendNetMessage<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN, key);
    }

    public static bool MailDeliverReward(long mailId)
    {
        // The mail id is sent alone; the client does not check whether the mail has a reward.
        PBLong PBData = new PBLong();
        PBData.value = mailId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_DELIVER_REWARD, PBData);
    }

    public static bool C2SMailGMInit()
    {
        // Sends an empty-body request for this mail view.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_MAIL_VIST);
    }

    public static bool MailShare(long mailId)
    {
        // MailShare takes only the mail id, while C2SShareMail above also sends a role id with a
        // different action.
        PBLong PBData = new PBLong();
        PBData.value = mailId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_SHARE, PBData);

    }
    ///////////////////////////////////////////////////////////////////////////
    //联盟
    ///////////////////////////////////////////////////////////////////////////
    //成员请求成为第一名
    public static bool HallOfWallPlayerMaxRally(int RallyId)
    {
        // The rally id is sent as a PBInt.
        PBInt PBData = new PBInt();
        PBData.value = RallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_PLAYER_MAX_RALLY, PBData);
    }

    public static bool AllianceStatInfo(long allianceId, int countryId)
    {
        // The key holds the alliance id and the value holds the country id.
        PBLongIntKeyValue key = new PBLongIntKeyValue();
        key.key = allianceId;
        key.value = countryId;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_STAT_INFO, key);
    }

    public static bool AllianceGetEvent(int count)
    {
        // count is passed as given; zero or negative values are not filtered here.
        PBInt PBData = new PBInt();
        PBData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_ALLIANCE_EVENT, PBData);
    }

    public static bool AllianceOtherMemberInfo(long AllianceId, int CityId)
    {
        // The key holds the alliance id and the value holds CityId.
        PBLongIntKeyValue key = new PBLongIntKeyValue();
        key.key = AllianceId;
        key.value = CityId;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MEMBERS, key);
    }

    public static bool AllianceShowOtherInfo(long AllianceId, int CityId)
    {
        // Same payload as AllianceOtherMemberInfo; only the action code differs.
        PBLongIntKeyValue key = new PBLongIntKeyValue();
        key.key = AllianceId;
        key.value = CityId;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_SHOW_INFO, key);
    }
    //查看集结详情
    public static bool HallOfWarRallyMarches(int RallyId)
    {
        // The rally id is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = RallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RALLY_MARCHES, PBData);
    }
    //联盟中心帮助
    public static bool AllianceHelpTime(long roleId, int queueType, int index, long userId, int optType = 0)
    {
        // optType defaults to 0, so callers that leave it out send 0 in opt_type. The other four
        // fields are copied as given.
        C2SAllianceHelpTime PBData = new C2SAllianceHelpTime();
        PBData.role_id = roleId;
        PBData.queue_type = queueType;
        PBData.index = index;
        PBData.user_id = userId;
        PBData.opt_type = optType;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceHelpTime>(C2S_ActionEnumEnum.C2S_ALLIANCE_HELP_TIME, PBData);
    }
    //联盟集结点资源协助
    public static bool AllianceTowerResHelp(long marchId)
    {
        // The march id is a long here, while most march requests in this class use int.
        PBLong PBData = new PBLong();
        PBData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP, PBData);
    }
    //联盟集结点资源一键领取
    public static bool AllianceTowerResHelpAll()
    {
        // Sends an empty-body request with no march id, covering every stored entry at once.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP_ALL);
    }
    //判断踢出联盟集结点玩家
    public static bool JudgeKickOutFromAllianceTower(long roleid)
    {
        // Sends the same PBLong shape as KickOutFromAllianceTower, but to a different action code.
        PBLong PBData = new PBLong();
        PBData.value = roleid;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_OTHER_FORCE_TOWER_ATTR, PBData);
    }
    //踢出联盟集结点
    public static bool KickOutFromAllianceTower(long roleid)
    {
        // The role id goes to C2S_CVP_EXPEL.
        PBLong PBData = new PBLong();
        PBData.value = roleid;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_CVP_EXPEL, PBData);
    }
    ///////////////////////////////////////////////////////////////////////////
    //集结点传送
    ///////////////////////////////////////////////////////////////////////////
    public static bool GoToCVP()
    {
        // Sends an empty-body request; the destination is not given by the client.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GUIDE_TELEPORT);
    }
    //全部兵力总览
    public static bool HallOfWarAllianceMarches()
    {
        // Sends an empty-body request for all alliance marches.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_MARCHES);
    }

    public static bool AllianceNoPlayerOpt(int OptType, long AllianceId, string Extend = "")
    {
        // The alliance id is written into be_operated_role_id, the same field C2SAllianceOperate
        // uses for a role id. Extend defaults to an empty string.
        C2SAllianceOperate PBData = new C2SAllianceOperate();
        PBData.opt_type = OptType;
        PBData.be_operated_role_id = AllianceId;
        PBData.extend1 = Extend;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceOperate>(C2S_ActionEnumEnum.C2S_ALLIANCE_PLAYER_NOT_IN_OPT, PBData);
    }

    public static bool AllianceBlockedPlayerList()
    {
        // Sends an empty-body request for the blocked-player list.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_PLAYER_LIST);
    }

	//被锁定的联盟
    public static bool AllianceBlockedList()
    {
        // Sends an empty-body request for the blocked-alliance list.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_LIST);
    }

    public static bool AllianceGetInvitedMyApplyList()
    {
        // AllianceGetInvitedMyApplyList, AllianceGetMyApplyList, AllianceGetApplyList and
        // AllianceGetSentInvitedList are each a single empty-body request and differ only in
        // action code.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_INVITED);
    }

    public static bool AllianceGetMyApplyList()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_APPLY);
    }


    public static bool EmbassySendAllHome()
    {
        // Sends all reinforcements home with one request; EmbassySendOneHome below sends a single
        // march id instead.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_SEND_ALL_REINFORCES_HOME);
    }

    public static bool EmbassySendOneHome(int marchId)
    {
        PBInt PBData = new PBInt();
        PBData.value = marchId;
        // The march id travels in a PBInt.
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SEND_REINFORCE_HOME, PBData);
    }

    public static bool EmbassyPlayerReinforces(int Myx, int Myy)
    {
        // The player's own coordinates are sent as a PBPoint message.
        PBPoint PBData = new PBPoint();
        PBData.x = Myx;
        PBData.y = Myy;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_PLAYER_REINFORCES, PBData);
    }

    public static bool AllianceGetApplyList()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_APPLY_LIST);

    }

    public static bool AllianceGetSentInvitedList()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_INVITED_LIST);
    }
    
    //联盟成员奇迹最大援军查看
    public static bool AllianceWonderReinforceMax(long roleId, long userId)
    {
        // A C2SWorldPlayer carries both ids, role first and user second.
        C2SWorldPlayer PBData = new C2SWorldPlayer();
        PBData.roleId = roleId;
        PBData.userId = userId;
        return Game.ClientNetWork.SendNetMessage<C2SWorldPlayer>(C2S_ActionEnumEnum.C2S_WONDER_MAX_REINFORCE, PBData);
    }
    //联盟驻守战力成员详情
    public static bool AllianceReinforceDetail(long roleId)
    {
        // Only the role id is sent.
        PBLong PBData = new PBLong();
        PBData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_MEMBER_DEFEND, PBData);
    }

    public static bool AllianceCommrntList(long allianceId, int index)
    {
        // The key holds the alliance id and the value holds the page index.
        PBLongIntKeyValue key = new PBLongIntKeyValue();
        key.key = allianceId;
        key.value = index;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_COMMENT_LIST, key);
    }

    public static bool AlliancePostComment(string allianceId, string messsage)
    {
        // The alliance id travels as a string here, whereas AllianceCommrntList takes it as a
        // long.
        PBStringKeyValue key = new PBStringKeyValue();
        key.key = allianceId;
        key.value = messsage;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_POST_COMMENT, key);
    }


    ///////////////////////////////////////////////////////////////////////////
    //关于外部玩家请求信息
    ///////////////////////////////////////////////////////////////////////////
    public static bool GetPlayerListInfo(string serrchStr)
    {
        // Sends the search string unchanged; GetPlayerListInfo and C2SSearchPlayer build the same
        // PBString but use different action codes.
        PBString data = new PBString();
        data.value = serrchStr;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_GET_PLAYER_INFO, data);
    }


    public static bool GetOtherRoleHeroInfo(long userId, long roleId)
    {
        // The key holds the user id and the value holds the role id.
        PBLongKeyValue PBData = new PBLongKeyValue();
        PBData.key = userId;
        PBData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_SHOW_OTHER_HERO, PBData);
    }

    public static bool GetOtherRoleBoosts(long userId, long roleId)
    {
        // Same ids and order as GetOtherRoleHeroInfo, sent to the attribute action.
        PBLongKeyValue PBData = new PBLongKeyValue();
        PBData.key = userId;
        PBData.value = roleId;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_SHOW_OTHER_ATTRIBUTE, PBData);
    }

    ///////////////////////////////////////////////////////////////////////////
    //招募相关
    ///////////////////////////////////////////////////////////////////////////
    //获取兵种信息
    public static bool C2SGetAlliacnePartList(int type)
    {
        // The type is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = type;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_PART_LIST, PBData);
    }

    ///////////////////////////////////////////////////////////////////////////
    //联盟相关
    ///////////////////////////////////////////////////////////////////////////

    //添加跟踪对象
    public static bool C2SAddTracking(long roleId, PBPoint point, string name, int countryId, string allianceName, string allianceTag)
    {
        // point is attached by reference, not copied, so the caller's PBPoint object becomes part
        // of the message.
        C2STrack PBData = new C2STrack();
        PBData.track_role_id = roleId;
        PBData.point = point;
        PBData.name = name;
        PBData.countryId = countryId;
        PBData.allianceName = allianceName;
        PBData.allianceTag = allianceTag;
        return Game.ClientNetWork.SendNetMessage<C2STrack>(C2S_ActionEnumEnum.C2S_TRACK, PBData);
    }
    //存在自己坐标列表中
    public static bool C2SAddTrackingPosRoleId(int type, int x, int y, long roleId = 0)
    {
        // roleId defaults to 0. The point is built from x and y and set whatever type is.
        C2STrackByPointOrRoleId PBData = new C2STrackByPointOrRoleId();
        PBPoint point=new PBPoint();
        point.x = x;
        point.y = y;
        PBData.type = type;
        PBData.point = point;
        PBData.roleId = roleId;
        return Game.ClientNetWork.SendNetMessage<C2STrackByPointOrRoleId>(C2S_ActionEnumEnum.C2S_TRACK_LOCAL, PBData);
    }

    //行军快速回主城
    public static bool C2SMarchGoHome(int marchId)
    {
        // The march-back sound plays before the request is built, so it plays even if the send
        // fails.
        World.Instance.PlayMarchBackSound();
        PBInt PBData = new PBInt();
        PBData.value = marchId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_GO_HOME, PBData);
    }

    //取消集结
    public static bool C2SRallyCancel(int rallyId)
    {
        // The rally id is sent as a PBInt.
        PBInt PBData = new PBInt();
        PBData.value = rallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_RALLY_CANCEL, PBData);
    }

    //召回
    public static bool C2SRecall(int marchId, int landx, int landy, float pixelPosX, float pixelPosY)
    {
        // The recall sound plays first. The message carries both the tile coordinates and the
        // float pixel position of the march.
        World.Instance.PlayMarchBackSound();
        C2SMarchRecall PBData = new C2SMarchRecall();
        PBData.marchId = marchId;
        PBData.curX = landx;
        PBData.curY = landy;
        PBData.pixelX = pixelPosX;
        PBData.pixelY = pixelPosY;
        return Game.ClientNetWork.SendNetMessage<C2SMarchRecall>(C2S_ActionEnumEnum.C2S_MARCH_RECALL, PBData);
    }

	//传送
    public static bool C2STeleport(int Targetx, int Targety, int towerStoreBackx = -1, int towerStoreBacky=-1)
    {
        // A new PBPoint is built for the target; the caller's ints are copied into it.
        C2STeleport PBData = new C2STeleport();
        PBPoint target = new PBPoint();
        target.x = Targetx;
        target.y = Targety;
        //只有发生集结点迁移返回过程才会触发towerStoreBack
        PBPoint towerStoreBack = new PBPoint();
        // towerStoreBackPoint is always attached. Without the last two arguments it holds (-1,
        // -1).
        towerStoreBack.x = towerStoreBackx;
        towerStoreBack.y = towerStoreBacky;
        PBData.target = target;
        PBData.towerStoreBackPoint = towerStoreBack;
        return Game.ClientNetWork.SendNetMessage<C2STeleport>(C2S_ActionEnumEnum.C2S_TELEPORT, PBData);
    }

    //采集
    public static bool C2SCollect(int id, int type)
    {
        return true;
    }

    //打开奇迹
    public static bool C2SWorldWonderInfo()
    {
        return true;
    }

    //离开世界
    public static bool C2SQuitWorld()
    {
        // Sends an empty-body request to leave the world.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_OUT_WORLD);
    }

    //行军
    public static bool C2SMarch(WorldMarchEnum type, int x, int y, long roleid, long userid, int formationID = 0,int pirateID = 0, List<PBArg3> ship = null, int rallyTime = 0,int rallyId = -1, List<PBNeedResource> res = null)
    {
        // The march sound plays first, chosen by the march type, before any field is filled.
        World.Instance.PlayMarchSound(type);
        C2SMarch PBData = new C2SMarch();
        // marchType stores the enum's integer value.
        PBData.marchType = (int)type;
        // x and y are converted through World.TransformUnitToLand, and the converted unit's x and
        // y are sent rather than the raw arguments.
        WorldUnit unit = World.TransformUnitToLand(x,y);
        PBPoint p = new PBPoint();
        p.x = unit.x;
        p.y = unit.y;
        PBData.target = p;
        PBData.targetRoleId = roleid;
        PBData.targetUserId = userid;
        PBData.formationId = formationID;
        PBData.pirateId = pirateID;
        //战舰
        if (ship != null)
        {
            // ship is optional: with null, neither ship nor troop entries are added.
            foreach (PBArg3 a in ship)
            {
                PBData.ship.Add(a);
            }
            //当为集结点修复消息时，有可能会出现多种兵种，原始弄好的PBArg3不能存储多种兵信息，首先t设置PBIntKeyValue保存兵种
            if (type == WorldMarchEnum.AllianceTowerRepair)
            {
                // For this march type each PBArg3 is also copied into a PBIntKeyValue, with arg2
                // as key and arg3 as value; arg1 is not carried into troop. Example: an entry (7,
                // 101, 50) adds ship (7, 101, 50) and troop key 101 value 50.
                foreach (PBArg3 a in ship)
                {
                    PBIntKeyValue c1 = new PBIntKeyValue();
                    c1.key = a.arg2;
                    c1.value = a.arg3;
                    PBData.troop.Add(c1);
                }
            }
        }
        //集结
        PBData.rallyTime = rallyTime;
        // rallyTime and rallyId are always written; the defaults are 0 and -1.
        PBData.rallyId = rallyId;
        //资源
        if (res != null)
        {
            // Each resource entry is added as the caller's object. A null res list skips this
            // block.
            foreach (PBNeedResource r in res)
            {
                PBData.res.Add(r);
            }
        }
        // heroLevel is set to -1 on every march sent from here.
        PBData.heroLevel = -1;
        return Game.ClientNetWork.SendNetMessage<C2SMarch>(C2S_ActionEnumEnum.C2S_MARCH, PBData);
    }


    ////////////////////////////////////////
    //世界地图相关信息
    //////////////////////////////////////
    public static bool GetWorldBuildLandData(int x, int y, int xOffset, int yOffset, int serverId)
    {
        // The point, both offsets and serverId are copied unchanged into C2SLoadWorldRss.
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        C2SLoadWorldRss PBData = new C2SLoadWorldRss();
        PBData.point = p;
        PBData.x_offset = xOffset;
        PBData.y_offset = yOffset;
        PBData.serverId = serverId;
        return Game.ClientNetWork.SendNetMessage<C2SLoadWorldRss>(C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES, PBData);
    }

    //请求资源信息
    public static bool GetWorldBuildLandInfo(int x, int y)
    {
        // The point is sent directly as the message body.
        PBPoint p = new PBPoint();
        p.x = x;
        p.y = y;
        return Game.ClientNetWork.SendNetMessage<PBPoint>(C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO, p);
    }

    //请求集结部队(自己)
    public static bool SendGetRallyTroops(int rallyId)
    {
        // Sends the rally id for the troop list.
        PBInt PBData = new PBInt();
        PBData.value = rallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_TROOPS, PBData);
    }
    
    //请求集结起始位置(自己)
    public static bool SendGetRallyPoint(int rallyId)
    {
        // Same PBInt payload as SendGetRallyTroops, sent to the origin action.
        PBInt PBData = new PBInt();
        PBData.value = rallyId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_ORIGIN, PBData);
    }

     //人事变动
    public static bool C2SAllianceOperate(int roleType, long roleId = 0, string extend1 = "", string extend2 = "", PBPlayerInfo playerInfo = null, string name = "", PBPoint TowerPoint = null)
    {
        // Every argument after roleType has a default. A call with only roleType sends roleId 0,
        // two empty extends, an empty name, and null player and towerPoint.
        C2SAllianceOperate PBData = new C2SAllianceOperate();
        PBData.opt_type = roleType;
        PBData.be_operated_role_id = roleId;
        PBData.extend1 = extend1;
        PBData.extend2 = extend2;
        PBData.player = playerInfo;
        PBData.name = name;
        PBData.towerPoint = TowerPoint;

        return Game.ClientNetWork.SendNetMessage<C2SAllianceOperate>(C2S_ActionEnumEnum.C2S_ALLIANCE_OPERATE, PBData);
    }

    /////////////////////////////////////////////////
    //联盟商店
    ////////////////////////////////////////////////
    public static bool C2SAllianceBuyItem(int itemId)
    {
        // The item id goes to the alliance mall buy action.
        PBInt PBData = new PBInt();
        PBData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_BUY_MALL, PBData);
    }


    //士兵治疗 1 轻伤 2 重伤  3 全部
    public static bool C2SHeal(int type, List<C2SCureTroop> list)
    {
        // Each cure entry is added in order. An empty list sends only the type.
        C2SCure PBData = new C2SCure();
        PBData.type = type;
        foreach (C2SCureTroop ss in list)
        {
            PBData.wound.Add(ss);
        }
        return Game.ClientNetWork.SendNetMessage<C2SCure>(C2S_ActionEnumEnum.C2S_CURE, PBData);
    }
    //加入联盟
    public static bool C2SAllianceJoin(long allianceId)
    {
        // The alliance id is sent as a PBLong.
        PBLong PBData = new PBLong();
        PBData.value = allianceId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN, PBData);
    }

    ///////////////////////////////////////////
    //引导
    ///////////////////////////////////////////
    public static bool C2SAddNewGuide(int key, int value = -1)
    {
        // A key of -1 is sent only while Global.Bi_data_Log is on. Otherwise the method returns
        // false without sending or touching any state.
        if (key == -1 && !Global.Bi_data_Log)
        {
            return false;
        }

        // Any negative key that gets this far, including -1, is logged together with its value.
        if (key < 0)
        {
            Debug.Log("log_bi" + key + "|" + value);
        }

        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = key;
        // A value of -1 means the request uses the last detail step of this guide from
        // ExlField_GuideDetail, and the city's clicked building is reset. Example: key 12 with
        // value -1 sends key 12 and getLastGuideDetail(12).
        if (value == -1)
        {
            PBData.value = ExlField_GuideDetail.getLastGuideDetail(key);
            // The manager may not exist outside the city, so it is checked for null first.
            if (CityMainBackgroupMgr.Instance != null)
            {
                CityMainBackgroupMgr.Instance.ResetClickBuildId();
            }
        }
        else
        {
            PBData.value = value;
        }
       
         
        // The quest is finished only for keys other than -1, only when IsSelfControlByLv holds,
        // and only on the last step, whether passed explicitly or implied by -1. The comparison
        // uses the parameter, so an explicit value equal to the last step also counts.
        if (key != -1 && Game.ClientControlMgr.IsSelfControlByLv())
        {
            if (value == ExlField_GuideDetail.getLastGuideDetail(key) || value == -1)
            {
                Game.ClientControlMgr.FinishGuideQuest();
            }
        }
        // The send comes after the local quest finish, so the quest is closed even if sending
        // fails.
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE, PBData);
    }

    public static bool FindResForGuide()
    {
        // Sends an empty-body request tied to role creation.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ROLE_CREATE_RSS);
    }

    //取消加入联盟
    public static bool C2SAllianceCancel(string AName)
    {
        PBString PBData = new PBString();
        PBData.value = AName;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST, PBData);
    }

    //获取联盟列表
    public static bool C2SAllianceList()
    {
        // Sends an empty-body request for the alliance list.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST);
    }

    //创建联盟
    public static bool C2SCreatAlliance(string AName, string ATag, string Icon)
    {
        // Name, tag and icon are copied unchanged into name, tag and symbol.
        C2SAllianceCreate PBData = new C2SAllianceCreate();
        PBData.name = AName;
        PBData.tag = ATag;
        PBData.symbol = Icon;
        return Game.ClientNetWork.SendNetMessage<C2SAllianceCreate>(C2S_ActionEnumEnum.C2S_ALLIANCE_CREATE, PBData);
    }

    public static bool HeroSkillReset(int itemId)
    {
        // The item id used for the reset is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_HERO_SKILL_RESET, PBData);
    }
    //英雄技能点升级点击查看
    public static bool C2SHeroSkillUp(int skillId)
    {
        // The skill id is sent as a PBInt.
        PBInt PBData = new PBInt();
        PBData.value = skillId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_HERO_SKILL_UP, PBData);
    }

    //科技升级点击查看
    public static bool C2SSkillUp(int skillkey ,int skillid)
    {
        // The key holds the skill key and the value holds the skill id; C2SUnlockSkill uses the
        // same layout.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = skillkey;
        PBData.value = skillid;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RESEARCH_SKILL_UP, PBData);
    }
    //科技解锁
    public static bool C2SUnlockSkill(int skillkey, int skillid)
    {
        // Same layout as C2SSkillUp, sent to the unlock action.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = skillkey;
        PBData.value = skillid;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RESEARCH_UNLOCK, PBData);
    }
    //联盟活动详情
    public static bool C2SEventInfo(int id)
    {
        // C2SEventInfo, C2SEventMemberPoint, C2SEventrecord and C2SEventRank each send the event
        // id in a PBInt and differ only in action code.
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_INFO, PBData);
    }

    public static bool C2SEventMemberPoint(int id)
    {
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_MEMBER_POINT, PBData);
    }
    //联盟活动记录
    public static bool C2SEventrecord(int id)
    {
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RECORD, PBData);
    }
    //联盟活动排名
    public static bool C2SEventRank(int id)
    {
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RANKING, PBData);
    }
    ///////////////////////////////////////////////////////////////////////////
    //特效
    ///////////////////////////////////////////////////////////////////////////
    public static bool C2SActiveDaily()
    {
        // Sends an empty-body request for the daily panel.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ANIMATE_PANE);
    }

    public static bool C2SActiveDailyBox(int id)
    {
        // The box id is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE, PBData);
    }

    ///////////////////////////////////////////////////////////////////////////
    //聊天
    ///////////////////////////////////////////////////////////////////////////
    //聊天
    public static bool C2SChatSend(int chattype, string chatcontent, long roomId = -1, long roleId = -1)
    {
        C2SChat pbdata = new C2SChat();
        pbdata.type = chattype;
        pbdata.content = chatcontent;
        // -1 means the id was not given. chatRoom_id and chatTo are set only for real ids, so a
        // plain channel message leaves both fields at their defaults.
        if (roomId != -1)
        {
            pbdata.chatRoom_id = roomId;
        }
        if (roleId != -1)
        {
            pbdata.chatTo = roleId;
        }
        return Game.ClientNetWork.SendNetMessage<C2SChat>(C2S_ActionEnumEnum.C2S_CHAT, pbdata);
    }
    //聊天翻译
    public static bool C2SChatTransSend(PBChatMessage pbData)
    {
        // A null message returns false before anything is sent. By the return value alone, callers
        // cannot tell that case from a failed send.
        if (pbData == null)
        {
            return false;
        }
        // The caller's PBChatMessage is sent as is; nothing is copied or changed.
        return Game.ClientNetWork.SendNetMessage<PBChatMessage>(C2S_ActionEnumEnum.C2S_CHAT_TRANS, pbData);
    }
    //聊天
    public static bool C2SChater(long userid, long roleid)
    {
        // The key holds the user id and the value holds the role id.
        PBLongKeyValue pbdata = new PBLongKeyValue();
        pbdata.key = userid;
        pbdata.value = roleid;
        return Game.ClientNetWork.SendNetMessage<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_CHATER, pbdata);
    }

    //创建聊天室
    public static bool C2SChatCreatRoom(string name, string welcome)
    {
        // The room name goes in the key and the welcome text in the value.
        PBStringKeyValue ChatRoom = new PBStringKeyValue();
        ChatRoom.key = name;
        ChatRoom.value = welcome;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_CREATE, ChatRoom);
    }

    //查询聊天室
    public static bool C2SChatJointRoom(string name)
    {
        // Only the room name is sent.
        PBString ChatRoom = new PBString();
        ChatRoom.value = name;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHATROOM_JOIN, ChatRoom);
    }
    //退出聊天室
    public static bool C2SChatRoomQuit(long id)
    {
        // The room id is sent as a PBLong.
        PBLong pbData = new PBLong();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_CHATROOM_QUIT, pbData);
    }

    //请求聊天记录
    public static bool C2SChatAllianceRecord(int count)
    {
        // count is the number of records asked for, sent unchecked.
        PBInt pbData = new PBInt();
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHAT_ALLIANCE_RECORD, pbData);
    }

    //请求聊天室记录
    public static bool C2SChatRoomRecord(long id, int count)
    {
        // The key holds the room id and the value holds the record count.
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = id;
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_RECORD, pbData);
    }

    //请求好友聊天记录
    public static bool C2SChatFriendRecord(long id, int count)
    {
        PBLongIntKeyValue pbData = new PBLongIntKeyValue();
        pbData.key = id;
        pbData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_RECORD, pbData);
    }
    //聊天室详情
    public static bool C2SChatRoomMember(long id)
    {
        // The room id is the only payload.
        PBLong pbData = new PBLong();
        pbData.value = id;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_CHATROOM_MEMBER, pbData);
    }
    //聊天室操作（转让， 踢出）
    public static bool C2SChatRoomOperate(long roomID, int type, long roleID = -1)
    {
        C2SOptChatRoom pbData = new C2SOptChatRoom();
        pbData.chatRoom_id = roomID;
        pbData.opt_type = type;
        // roleID keeps its -1 default when no target is given, and opt_role is then left unset, as
        // room-wide operations need no role.
        if (roleID != -1)
        {
            pbData.opt_role = roleID;
        }
        return Game.ClientNetWork.SendNetMessage<C2SOptChatRoom>(C2S_ActionEnumEnum.C2S_CHATROOM_OPERATE, pbData);
    }
    //修改欢迎词
    public static bool C2SChatRoomWelcome(long roomID, string message)
    {
        // The room id is the key and the new welcome text is the value.
        PBLongStringKeyValue chatroomInfo = new PBLongStringKeyValue();
        chatroomInfo.key = roomID;
        chatroomInfo.value = message;
        return Game.ClientNetWork.SendNetMessage<PBLongStringKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_WELCOM, chatroomInfo);
    }

    //用于加载未读聊天信息
    public static bool C2SReadChating(int type, long ID)
    {
        // The key holds the chat type and the value holds the id, in a PBIntLongKeyValue.
        PBIntLongKeyValue roomSpeak = new PBIntLongKeyValue();
        roomSpeak.key = type;
        roomSpeak.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_CHAT_READ, roomSpeak);
    }

    ///////////////////////////////////////////////////////////////////////////
    //社交
    ///////////////////////////////////////////////////////////////////////////
    public static bool C2SFriendInvite(long RoleID, long UserID = 0, string Name = "", string AllianceName = "", string Photo = "")
    {
        C2SInvite PBData = new C2SInvite();
        PBData.role_id = RoleID;
        // role_id is always set. User id, name, alliance tag and avatar are set only when they
        // differ from 0 or string.Empty. A null string is not equal to string.Empty, so a null is
        // assigned rather than skipped.
        if (UserID != 0)
        {
            PBData.user_id = UserID;
        }
        if (Name != string.Empty)
        {
            PBData.name = Name;
        }
        if (AllianceName != string.Empty)
        {
            PBData.alliance_Tag = AllianceName;
        }
        if (Photo != string.Empty)
        {
            PBData.avatar = Photo;
        }
        return Game.ClientNetWork.SendNetMessage<C2SInvite>(C2S_ActionEnumEnum.C2S_FRIEND_INVITE, PBData);
    }

    public static bool C2SFriendAccept(long ID)
    {
        // C2SFriendAccept, C2SFriendReject, C2SFriendRevoke and C2SFriendDelete each send one id
        // in a PBLong and differ only in action code.
        PBLong PBData = new PBLong();
        PBData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_ACCEPT, PBData);
    }

    public static bool C2SFriendReject(long ID)
    {
        PBLong PBData = new PBLong();
        PBData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_REJECT, PBData);
    }

    public static bool C2SFriendRevoke(long ID)
    {
        PBLong PBData = new PBLong();
        PBData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_APPLY_DELETE, PBData);
    }

    public static bool C2SFriendDelete(long ID)
    {
        PBLong PBData = new PBLong();
        PBData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_DELETE, PBData);
    }

    public static bool C2SFriendBlock(long ID, string name, string alliancejc, string photo, int power)
    {
        // alliancejc goes into allianceTag and photo into avatar. power is an int, copied as
        // given.
        C2SFriendBlock PBData = new C2SFriendBlock();
        PBData.roleId = ID;
        PBData.name = name;
        PBData.allianceTag = alliancejc;
        PBData.avatar = photo;
        PBData.power = power;
        return Game.ClientNetWork.SendNetMessage<C2SFriendBlock>(C2S_ActionEnumEnum.C2S_FRIEND_BLOCK, PBData);
    }

    public static bool C2SFriendUnblock(long ID)
    {
        // Unblocking needs only the id, unlike C2SFriendBlock, which sends the whole profile.
        PBLong PBData = new PBLong();
        PBData.value = ID;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_UNBLOCK, PBData);
    }

    public static bool C2SDailyMissionRefresh(int optType, int missionType)
    {
        C2SMissionRefresh PBData = new C2SMissionRefresh();
        PBData.opt_type = optType;
        // A missionType of 0 means none was given, so mission_type stays at its default.
        if (missionType != 0)
        {
            PBData.mission_type = missionType;
        }
        return Game.ClientNetWork.SendNetMessage<C2SMissionRefresh>(C2S_ActionEnumEnum.C2S_DAILY_MISSION_REFRESH, PBData);
    }

    public static bool C2SDeliverMission(int type, int questID)
    {
        // The arguments are (type, questID) here but (questID, type) in C2SDoDailyMission below;
        // both fill missionId and mission_type by name.
        C2SMissionReward PBData = new C2SMissionReward();
        PBData.missionId = questID;
        PBData.mission_type = type;
        return Game.ClientNetWork.SendNetMessage<C2SMissionReward>(C2S_ActionEnumEnum.C2S_DELIVER_MISSION, PBData);
    }

    public static bool C2SDoDailyMission(int questID, int type)
    {
        // Fills the same two fields as C2SDeliverMission, taking its arguments in the opposite
        // order.
        C2SDoMission PBData = new C2SDoMission();
        PBData.missionId = questID;
        PBData.mission_type = type;
        return Game.ClientNetWork.SendNetMessage<C2SDoMission>(C2S_ActionEnumEnum.C2S_DO_DAILY_MISSION, PBData);
    }

    ///////////////////////////////////////////////////////////////////////////
    //Item相关
    ///////////////////////////////////////////////////////////////////////////

    public static bool C2SItemBuy(int itemId)
    {
        // The item id goes to the mall buy action.
        PBInt PBData = new PBInt();
        PBData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BUY_MALL, PBData);
    }

    public static bool C2SItemUSe(int itemId, int count = 1)
    {
        // count defaults to 1. The key holds the item id and the value holds the count.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = itemId;
        PBData.value = count;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ITEM_USE, PBData);
    }
    public static bool C2SExpItemUSe(int ProduceId, int itemId, int count = 1)
    {

        // arg1 is the produce id, arg2 the item id and arg3 the count, which defaults to 1.
        PBArg3 pBData = new PBArg3();
        pBData.arg1 = ProduceId;
        pBData.arg2 = itemId;
        pBData.arg3 = count;
        return Game.ClientNetWork.SendNetMessage<PBArg3>(C2S_ActionEnumEnum.C2S_AIR_ITEM_USE, pBData);
    }

    public static bool C2SItemBuyAndUse(int itemId, int ProduceId = 0)
    {
        // The key holds ProduceId, which defaults to 0, and the value holds itemId. This is the
        // reverse of the parameter order.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = ProduceId;
        PBData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ITEM_BUY_AND_USE, PBData);
    }

    ///////////////////////////////////////////////////////////////////////////
    //Gm相关
    ///////////////////////////////////////////////////////////////////////////
    //gm 发送

    public static bool C2SGmCommon(string command, string[] command_params)
    {
        // The command name is copied first; the arguments follow in array order.
        C2SGM PBData = new C2SGM();
        PBData.command = command;
        // An empty array sends the command with no arguments. A null array throws
        // NullReferenceException here, before anything is sent.
        foreach (var param in command_params)
        {
            PBData.command_args.Add(param);
        }
        return Game.ClientNetWork.SendNetMessage<C2SGM>(C2S_ActionEnumEnum.C2S_GM_COMMAND, PBData);
    }

    ///////////////////////////////////////////////////////////////////////////
    //其他
    ///////////////////////////////////////////////////////////////////////////
    //请求检测名字
    public static bool C2SCheckName(string name)
    {
        // Sends the name only for a check, through C2S_CHANGE_NAME_CHECK; C2SChangeName uses the
        // same payload with the change action.
        PBString PBData = new PBString();
        PBData.value = name;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHANGE_NAME_CHECK, PBData);
    }
    //请求改名
    public static bool C2SChangeName(string name)
    {
        PBString PBData = new PBString();
        PBData.value = name;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHANGE_NAME, PBData);
    }


    public static bool C2STrapDestroy(int trapId, int trapCount , int trapType = 0)
    {
        // trapType defaults to 0 here. C2STrapBuild has no default, so callers must pass it.
        C2STrap PBData = new C2STrap();
        PBData.trap_id = trapId;
        PBData.count = trapCount;
        PBData.opt_type = trapType;
        return Game.ClientNetWork.SendNetMessage<C2STrap>(C2S_ActionEnumEnum.C2S_TRAP_DESTROY, PBData);
    }

    public static bool C2STrapBuild(int trapId, int trapCount, int trapType)
    {
        C2STrap PBData = new C2STrap();
        PBData.trap_id = trapId;
        PBData.count = trapCount;
        PBData.opt_type = trapType;
        return Game.ClientNetWork.SendNetMessage<C2STrap>(C2S_ActionEnumEnum.C2S_TRAP_BUILD, PBData);
    }

    //vip到期的msg
    public static bool C2SVIPTimeEnd()
    {
        // C2SVIPTimeEnd, C2SWoundCutDownTimeEnd and C2SBuffTimeEnd each send a single empty-body
        // request when a client timer ends.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_VIP_TIME_END);
    }

    public static bool C2SWoundCutDownTimeEnd()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CURE_OUT_TIME_END);
    }
    public static bool C2SBuffTimeEnd()
    {
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ITEM_BUFF_END);
    }
    //摧毁部队
    public static bool C2STroopDestroy(int troopId, int troopCount, int troopType = 0)
    {
        // troopType defaults to 0. The three values go into id, count and opt_type.
        C2STroop PBData = new C2STroop();
        PBData.id = troopId;
        PBData.count = troopCount;
        PBData.opt_type = troopType;
        return Game.ClientNetWork.SendNetMessage<C2STroop>(C2S_ActionEnumEnum.C2S_TROOP_DESTROY, PBData);
    }

    //摧毁伤兵
    public static bool C2SWoundDestroy(int troopId, int troopCount, int troopType = 0)
    {
        // Same C2STroop shape as C2STroopDestroy, sent to the wound action.
        C2STroop PBData = new C2STroop();
        PBData.id = troopId;
        PBData.count = troopCount;
        PBData.opt_type = troopType;
        return Game.ClientNetWork.SendNetMessage<C2STroop>(C2S_ActionEnumEnum.C2S_WOUND_DESTROY, PBData);
    }

    public static bool C2STroopBuild(int troopId, int troopCount, int troopType)
    {
        // Same fields as C2STroopDestroy, but troopType has no default.
        C2STroop PBData = new C2STroop();
        PBData.id = troopId;
        PBData.count = troopCount;
        PBData.opt_type = troopType;
        return Game.ClientNetWork.SendNetMessage<C2STroop>(C2S_ActionEnumEnum.C2S_TROOP_BUILD, PBData);
    }

    public static bool C2SUpdateTroop(int troopid, int troopCount, int btnType)
    {
        // The fields are named differently from C2STroop: troopId, num and optType.
        C2SUpgradeTroop PBData = new C2SUpgradeTroop();
        PBData.troopId = troopid;
        PBData.num = troopCount;
        PBData.optType = btnType;
        return Game.ClientNetWork.SendNetMessage<C2SUpgradeTroop>(C2S_ActionEnumEnum.C2S_UPGRADE_TROOP, PBData);
    }


    ////////////////////////////////////////////////////////////////////////////
    // 各种队列消除减时相关消息
    // 发送队列消除减时
    ///////////////////////////////////////////////////////////////////////////

    //通知队列删除
    public static bool C2SQueueTimeDelete(PBQueueTimeInfo timeInfo)
    {
        PBQueueTimeInfo PBData = new PBQueueTimeInfo();
        PBData = timeInfo;
        // The log reads timeInfo.index, so a null timeInfo throws here before anything is sent.
        GameDebug.Log("发送时间队列删除速" + timeInfo.index, "MyDebug=");
        //虚拟队列，太守不用监听服务器端队列时间
        if (timeInfo.index < 0)
        {
            // A negative index marks a client-side queue. It is removed from ClientControlMgr at
            // once, and the server gets the FAKE variant, which carries only the queue type and,
            // for BUILD queues, a value.
            Game.ClientControlMgr.DeleteQueue(timeInfo);
            PBIntKeyValue fakeTime = new PBIntKeyValue();
            fakeTime.key = timeInfo.type;
            if (timeInfo.type == (int)QueueType.BUILD)
            {
                // The first arg string is parsed as an int. If values is empty, or the string is
                // not an integer, this throws, and nothing in this method catches it.
                fakeTime.value = int.Parse(timeInfo.args.values[0]);
            }
            return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE_FAKE, fakeTime);
        }
        //如果是太守控制，需要直接更新，不用frushTime
        if (Game.ClientControlMgr.IsSelfControlByLv() && Game.ClientControlMgr.IsSelfControlByQueueType(timeInfo.type))
        {
            // For a non-negative index whose queue type the player controls, the local delete
            // happens first, and the full PBQueueTimeInfo is still sent with the normal delete
            // action.
            Game.ClientControlMgr.DeleteQueue(timeInfo);
        }
        return Game.ClientNetWork.SendNetMessage<PBQueueTimeInfo>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE, PBData);
    }
    //直接点击消除队列
    public static bool C2SQueueTimeSpeedUp(int speedType, int queueType,int queueIndex, int itemId = 0,string landid = "0" ,int itemCount = 1)
    {
        // The first five fields are copied as given; itemId defaults to 0 and itemCount to 1.
        C2SSpeedUpTimeQueue PBData = new C2SSpeedUpTimeQueue();
        PBData.speed_type = speedType;
        PBData.queue_type = queueType;
        PBData.queue_index = queueIndex;
        PBData.item_id = itemId;
        PBData.item_num = itemCount;
        //点击地块升级  队列
        if (queueType == (int)QueueType.BUILD)
        {
            // land stays 0 if landid does not parse, because the empty catch absorbs any exception
            // from int.Parse.
            int land = 0;
            try
            {
                land = int.Parse(landid);
                GameDebug.Log("获取的地块ID为：" + land, "MyDebug=");
            }
            catch
            {
            }
            // For a client-side BUILD queue the message's queue_index is replaced by the land id.
            // The local lookups below still use the original negative queueIndex.
            if (queueIndex < 0)
                PBData.queue_index = land;
            // Speed type 2 moves the city view to the land every time. Speed type 1 does so only
            // when the items cover the time left.
            if (speedType == 2)
            {
                Game.CityMgr.GoToBuilding(land);
            }
            else if (speedType == 1)  //点击加速 加速的时间 大于等于 剩余时间 直接定位到 地块位置
            {
                PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueIndex);
                // Item time times count is compared with endTime minus
                // GetServerTimeSeconds()/1000. Example: an item time of 300 with count 2 gives
                // 600; with endTime 10,000 and 9,500 from the server call, 500 is left, and 600 >=
                // 500, so the view moves.
                if (info != null && (long)(ExlField_Item.GetItemTime(itemId) * itemCount) >= (info.endTime - Game.GetServerTimeSeconds() / 1000))
                {
                    Game.CityMgr.GoToBuilding(land);
                }
            }
        }

        GameDebug.Log("发送时间队列加速" + speedType + " " + queueType + " " + queueIndex + " " + itemId, "MyDebug=");
        //虚拟队列，太守不用监听服务器端队列时间
        if (queueIndex < 0)
        {
            // The fake path needs the local queue. If FindSelfQueueByIndex returns null, control
            // falls through and the normal speed-up message is sent with the negative index.
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueIndex);
            if (info != null)
            {
                // Speed type 2 removes the queue. Any other speed type shortens it by item time
                // times count.
                if (speedType == 2)
                {
                    Game.ClientControlMgr.DeleteQueue(info);
                }
                else
                {
                    Game.ClientControlMgr.UpdateQueue(info, ExlField_Item.GetItemTime(itemId)*itemCount);
                }
                // Once a client-side queue is handled locally, the FAKE action is sent and the
                // method returns, so the player-control block below is skipped.
                return Game.ClientNetWork.SendNetMessage<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP_FAKE, PBData);
            }
        }
        //如果是太守控制，需要直接更新，不用开启frushtime函数
        if (Game.ClientControlMgr.IsSelfControlByLv() && Game.ClientControlMgr.IsSelfControlByQueueType(queueType))
        {
            // A queue the player controls is updated locally in the same way, but unlike a
            // client-side queue it still goes to the server through the normal speed-up message.
            // A help request (speed type 3) takes no time off: the server's answer updates it.
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(queueIndex);
            if (info != null)
            {
                if (speedType == 2)
                {
                    Game.ClientControlMgr.DeleteQueue(info);
                }
                else if (speedType == 1)
                {
                    Game.ClientControlMgr.UpdateQueue(info, ExlField_Item.GetItemTime(itemId)*itemCount);
                }
            }
        }
        // Every case that did not take the fake path ends here, sending PBData as built above,
        // including the land-id substitution for BUILD queues.
        return Game.ClientNetWork.SendNetMessage<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP, PBData);
    }
    //通知队列时间结束
    public static bool C2SQueueTimeOver(int type, int index, long clientTime,string landid = "0")
    {
        // The full message is built first, but the fake path below sends a PBIntKeyValue instead
        // and leaves it unused.
        PBQueueTimeInfo PBData = new PBQueueTimeInfo();
        PBData.type = type;
        PBData.index = index;
        PBData.clientTime = clientTime;

        GameDebug.Log("发送时间队列结束" + type + " " + index + " " + clientTime, "MyDebug=");
        //虚拟队列，需要直接生效，不用监听服务器推送的队列消除
        if (index < 0)
        {
            // Only a client-side queue that is actually found takes the fake path. If the lookup
            // returns null, the normal OVER message is sent with the negative index.
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(index);
            if (info != null)
            {
                Game.ClientControlMgr.DeleteQueue(info);
                PBIntKeyValue overFake = new PBIntKeyValue();
                // The key is the type argument, while the BUILD check reads the stored queue's
                // type. For non-BUILD queues the value stays at its default.
                overFake.key = type;
                if (info.type == (int)QueueType.BUILD)
                {
                    int land = 0;
                    try
                    {
                        // Any parse failure is caught, and land then stays 0, which is what gets
                        // sent.
                        land = int.Parse(landid);
                        GameDebug.Log("获取的地块ID为：" + land, "MyDebug=");
                    }
                    catch
                    {
                    }
                    overFake.value = land;
                }
                return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER_FAKE, overFake);
            }
        }
        //如果是太守控制，需要直接更新，不用开启frushtime函数
        if (Game.ClientControlMgr.IsSelfControlByLv() && Game.ClientControlMgr.IsSelfControlByQueueType(type))
        {
            // A player-controlled queue is deleted locally and still reported with the normal OVER
            // action, since there is no early return here.
            PBQueueTimeInfo info = Game.ClientControlMgr.FindSelfQueueByIndex(index);
            if (info != null)
            {
                Game.ClientControlMgr.DeleteQueue(info);
            }
            
        }
        
        return Game.ClientNetWork.SendNetMessage<PBQueueTimeInfo>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER, PBData);
    }


    public static bool GetServerTime( long ClientTime)
    {
        PBLong pb = new PBLong();
        // ClientTime is sent as a PBLong; this method computes no offset from it.
        pb.value = ClientTime;
       return  Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_GET_SERVER_TIME, pb);
    }

    public static bool GetActivityServerTime(long ClientTime)
    {
        PBLong pb = new PBLong();
        // Same shape as GetServerTime, sent to the activity time action.
        pb.value = ClientTime;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_GET_ACT_SERVER_TIME, pb);
    }
    //退出账号
    public static bool LoginOut()
    {
        // Sends an empty-body logout request; no local state is cleared here.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_LOGOUT);
    }

    public static bool C2SCheckVersion(string version)
    {
        // The version string is sent unchanged.
        PBString PBData = new PBString();
        PBData.value = version;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_CHECK_VERSION, PBData);
    }

    /// <summary>
    /// 1:账号密码 2 邮箱 3手机 4 领取设备，5 qq 6 微信 7 Facebook 8 Gamecenter 9 Google
    /// </summary>
    public static bool DeviceCodeGameLogin(int authtype)
    {
        C2SLogin PBData = new C2SLogin();
        PBData.auth_type = authtype;
        //判锁玩家PlayerPrefs是否有值
        string tempStr = PlayerPrefs.GetString("AutoLoginID");
        // PlayerPrefs.GetString returns an empty string for a missing key. On the first login the
        // current device code is stored under AutoLoginID and the value read back is sent; later
        // logins send Game.Instance.devicecode directly, not the stored value.
        if (tempStr == null || tempStr == string.Empty)
        {
            PlayerPrefs.SetString("AutoLoginID", Game.Instance.devicecode);
            tempStr = PlayerPrefs.GetString("AutoLoginID");
            PBData.devicecode = tempStr;
        }
        else
        {
            PBData.devicecode = Game.Instance.devicecode;
        }
        // The token comes from Game.Instance._TokenStr, which the other DeviceCodeGameLogin
        // overloads also send.
        PBData.lost_login_token = Game.Instance._TokenStr;
        //发送渠道号
        PBData.channel = 2;
        // Every C2SLogin in this class carries channel 2 and goes to the same C2S_LOGIN action;
        // the variants differ only in which identity fields they fill.
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, PBData);
    }
    //免密账号切换
    public static bool DeviceCodeGameLogin(int authtype, string inputdevicecode)
    {
        C2SLogin PBData = new C2SLogin();
        PBData.auth_type = authtype;
        // The given device code is used for this request only. PlayerPrefs is neither read nor
        // written.
        PBData.devicecode = inputdevicecode;
        PBData.lost_login_token = Game.Instance._TokenStr;
        //发送渠道号
        PBData.channel = 2;
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, PBData);
    }
    //账号绑定切换
    public static bool DeviceCodeGameLogin(int authtype, string username, string pwd)
    {
        C2SLogin PBData = new C2SLogin();
        PBData.auth_type = authtype;
        PBData.username = Game.Instance.RoleName;
        PBData.password = Game.Instance.Rolepwd;
        PBData.devicecode = Game.Instance.devicecode;
        PBData.lost_login_token = Game.Instance._TokenStr;
        //发送渠道号
        PBData.channel = 2;
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, PBData);
    }

    /// <summary>
    /// 8 Gamecenter 9 Google
    /// </summary>
    public static bool loginEX(string sid, string skey, int auth_type)
    {
        C2SLogin PBData = new C2SLogin();
        PBData.auth_type = auth_type;
        PBData.sid = skey;
        PBData.other_id = sid;
        PBData.devicecode = Game.Instance.devicecode;
        // Unlike the DeviceCodeGameLogin overloads, this request sends device_type and leaves
        // lost_login_token unset.
        PBData.device_type = Game.Instance.deviceType;
        //发送渠道号
        PBData.channel = 2;
        return Game.ClientNetWork.SendNetMessage<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, PBData);
    }
	
    public static bool LoginGameAuth()
    {
        C2SAuth PBData = new C2SAuth();
        // The ids, token, device fields and auth type are all read from Game.Instance at the time
        // of the call.
        PBData.user_id = Game.Instance._UserID;
        PBData.token = Game.Instance._TokenStr;
        //平台信息
        PBData.other_id = Game.Instance._OtherID;

        PBData.server_id = Game.Instance._ServerID;
        PBData.role_id = Game.Instance._RoleID;
        PBData.devicecode = Game.Instance.devicecode;
        PBData.deviceType = Game.Instance.deviceType;
        PBData.deviceToken = Game.Instance._TokenStr;
        PBData.auth_type = Game.Instance.AuthType;
        // The language saved under SystemLanguage is passed through Global.checkLanguage first.
        string languageTemp = Global.checkLanguage(PlayerPrefs.GetString("SystemLanguage"));
        if (languageTemp != null && languageTemp != string.Empty)
        {
            PBData.language = languageTemp;
            // Besides filling the message, this also stores the chosen language in
            // Game.Instance.languageStr.
            Game.Instance.languageStr = languageTemp;
        }
        else
        {
            // With nothing usable saved, the language falls back to Unity's
            // Application.systemLanguage, passed through checkLanguage once for the message and
            // once for languageStr.
            PBData.language = Global.checkLanguage(Application.systemLanguage.ToString());
            Game.Instance.languageStr = Global.checkLanguage(Application.systemLanguage.ToString());
        }
        // os is fixed at 2, and the device name, OS, country, screen density and display size all
        // come from SdkforWin.
        PBData.os = 2;
        PBData.device_name = SdkforWin.GetDeviceName();
        PBData.os_name = SdkforWin.GetOSName();
        PBData.os_version = SdkforWin.GetOSVersion();
        PBData.counrtry = SdkforWin.GetCountry();
        PBData.screen_density = SdkforWin.GetScreenDensity();
        PBData.display_width = SdkforWin.GetDisplayWidth(); ;
        PBData.display_height = SdkforWin.GetDisplayHeight();
        // The client version comes from CheckVersionMgr.GetCurrectVersion.
        PBData.c_version = Game.CheckVersionMgr.GetCurrectVersion();

        return Game.ClientNetWork.SendNetMessage<C2SAuth>(C2S_ActionEnumEnum.C2S_AUTH, PBData);
    }


    /////////////////////////////////////////////////////////////////////
    //  进入某个服
    /////////////////////////////////////////////////////////////////////
    //send id loginfor sceneserver
    public static bool SendEnterServerId(long roldId )
    {
        PBLong PBdata = new PBLong();
        // The role id is sent as a PBLong to C2S_LOGIN_SERVER.
        PBdata.value = roldId;
        return Game.ClientNetWork.SendNetMessage<PBLong>(C2S_ActionEnumEnum.C2S_LOGIN_SERVER, PBdata);
    }
    //发送城建相关消息
    public static bool SendC2SUpgrade(C2SUpgrade pbData)
    {
        GameDebug.Log("Upgrade", "MyDebug=");
        // When opt_type equals QueueType.BUILD, the city view moves to land_id before the send. A
        // null pbData throws here.
        if (pbData.opt_type == (int)QueueType.BUILD)
        {
            Game.CityMgr.GoToBuilding(pbData.land_id);
        }
        return Game.ClientNetWork.SendNetMessage<C2SUpgrade>(C2S_ActionEnumEnum.C2S_UPGRADE, pbData);
    }
    //跨摧毁
    public static bool C2SUnlockLand(int landId)
    {
        // The quest hint finger is closed only if AjustQuest has an instance.
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.CloseQuestFinger();
        }
        PBInt PBData = new PBInt();
        PBData.value = landId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_UNLOCK_LAND, PBData);
    }
   
    public static bool SendC2SDestroy(C2SDestroy pbData)
    {
        // SendC2SDestroy and SendC2SBuild send a caller-built message unchanged, with no local
        // side effect.
        return Game.ClientNetWork.SendNetMessage<C2SDestroy>(C2S_ActionEnumEnum.C2S_DESTROY, pbData);
    }

    public static bool SendC2SBuild(C2SBuild pbData)
    {
        return Game.ClientNetWork.SendNetMessage<C2SBuild>(C2S_ActionEnumEnum.C2S_BUILD, pbData);
    }

    /////////////////////////////////////////////////////////////////////
    //在线奖励
    /////////////////////////////////////////////////////////////////////
    //请求结束在线奖励
    public static bool C2SOnlineRewardEnd()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ONLINE_REWARD_END);
    }
    //请求领取在线奖励
    public static bool C2SOnlineRewardDeliver()
    {
        // Sends an empty-body request to claim the online reward.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_ONLINE_REWARD_DELIVER);
    }
    
    ///////////////////////////////////////////////////////////////////////////
    //宝石盘相关
    ///////////////////////////////////////////////////////////////////////////
    //发送合成宝石
    public static bool C2SSendCombine(int itemId)
    {
        // The gem item id is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MATERIAL_GEM_COMBINE, PBData);
    }
    //合成所有宝石
    public static bool C2SSendComBineAll(int itemId)
    {
        // This one-argument overload targets gems; the two-argument C2SSendComBineAll further down
        // sends a PBIntKeyValue to C2S_MATERIAL_COMBINE instead.
        PBInt PBData = new PBInt();
        PBData.value = itemId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_MATERIAL_GEM_COMBINE_All, PBData);
    }
    //发送镶嵌宝石
    public static bool C2SSendGemEmbed(int equipId, int gemId, int holdId)
    {
        // holdId goes into gemGridId, equipId into equipItemId and gemId into gemId.
        C2SInlayGem PBData = new C2SInlayGem();
        PBData.equipItemId = equipId;
        PBData.gemId = gemId;
        PBData.gemGridId = holdId;
        return Game.ClientNetWork.SendNetMessage<C2SInlayGem>(C2S_ActionEnumEnum.C2S_EQUIP_INLAY_GEM, PBData);
    }
    //发送移除宝石
    public static bool C2SSendGemRemove(int equipId, int holdId)
    {
        // The key holds the equipment id and the value holds the slot id.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = equipId;
        PBData.value = holdId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_REMOVE_GEM, PBData);
    }
    //发送分解
    public static bool C2SSendBreakItem(int equipId)
    {

        // The equipment id is sent alone.
        PBInt PBData = new PBInt();
        PBData.value = equipId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_DECOMPOSE, PBData);
    }






    ///////////////////////////////////////////////////////////////////////////
    //飞机
    ///////////////////////////////////////////////////////////////////////////
    public static bool C2SGetPlane()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_DELIVER_PLANE);
    }

    //出售飞机
    public static bool C2SSellPlane(int PlaneID)
    {
        // C2SSellPlane and C2SRemakePlane send the same PBInt and differ only in action code.
        PBInt PBData = new PBInt();
        PBData.value = PlaneID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SELL_PLANE, PBData);
    }

    public static bool C2SRemakePlane(int PlaneID)
    {
        PBInt PBData = new PBInt();
        PBData.value = PlaneID;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_REPACK_PLANE, PBData);
    }
    //发送分解航母物品
    public static bool C2SSendBreakAirItem(int AirId)
    {

        // The carrier item id is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = AirId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BATTLE_PLANE_DECOMPOSE, PBData);
    }

    //发送合成飞机零件
    public static bool C2SSendComBinAirItem(int AirId,int type = 0)
    {
        // type defaults to 0. The key holds AirId and the value holds type.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = AirId;
        PBData.value = type;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_BATTLE_PLANE_COMBIM, PBData);
    }

    //合成所有飞机零件
    public static bool C2SSendComBineAll(int itemId,int airID)
    {
        // The key holds the item id and the value holds airID.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = itemId;
        PBData.value = airID;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MATERIAL_COMBINE, PBData);
    }
    //飞机进阶
    public static bool C2SPlaneQualityUp(int planeId)
    {
        // C2SPlaneQualityUp and C2SPlaneLevelUp send the plane id alone, to different actions.
        PBInt PBData = new PBInt();
        PBData.value = planeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_QUALITY_UP_PLANE, PBData);
    }
    //飞机升级
    public static bool C2SPlaneLevelUp(int planeId)
    {
        PBInt PBData = new PBInt();
        PBData.value = planeId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_LEVEL_UP_PLANE, PBData);
    }


    ////////////////////////////////////////////////////
    ///芯片
    ///////////////////////////////////////////////////
    public static bool C2SSellChip(int itemId, int num)
    {
        // The key holds the item id and the value holds the number to sell.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = itemId;
        PBData.value = num;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_SELL_CHIP, PBData);
    }

    //请求排行数据
    public static bool C2SSendRankings()
    {
        // Sends an empty-body request for the rankings.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_RANKING);
    }

    //请求排行详情
    public static bool C2SSendRankingDetail(int rankType, long itemId)
    {
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = rankType;
        // The (int) cast keeps only the low 32 bits in C#'s default unchecked context; for
        // example, 4294967297 becomes 1.
        PBData.value = (int)itemId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RANKING_DETAIL, PBData);
    }

    //请求玩家排行信息
    public static bool C2SSendUserRanking(long id)
    {
        // Sends the raw long as the message type instead of wrapping it in PBLong like the other
        // id requests, so its wire form depends on how SendNetMessage handles a bare long.
        return Game.ClientNetWork.SendNetMessage<long>(C2S_ActionEnumEnum.C2S_USER_RANKING, id);
    }
    //付费攻略点击
    public static bool C2SSendStrategyBtnClick()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_OPEN_STRATEGY);
    }
    //设置行军特殊字符
    public static bool C2SSETMARCHICON(string id, string value)
    {
        // Both the id and the value are strings, sent as key and value.
        PBStringKeyValue PBData = new PBStringKeyValue();
        PBData.key = id;
        PBData.value = value;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_SET_MARCH_ICON, PBData);
    }

    ////////////////////////////////////////////////////
    /// 设置接收推送的开关
    /// type :
    ///     7 : 发育提醒 
    ///     8 : 主城提醒 
    ///     9 : 治疗完成 
    ///     10 : 建造完成 
    ///     11 : 科研完成 
    ///     12 : 新邮件提醒 
    ///     13 : 采集结束 
    ///     14 : 体力补充
    ///     15 : 野蛮人即将入侵 
    /// state :
    ///     0关 1开
    ////////////////////////////////////////////////////
    public static bool C2SPushNotification(int id, int state, bool isAll)
    {
        // isAll is sent alongside id and state, and the client does not change id or state based
        // on it.
        C2SPushControlSwitch PBData = new C2SPushControlSwitch();
        PBData.id = id;
        PBData.state = state;
        PBData.isAll = isAll;
        return Game.ClientNetWork.SendNetMessage<C2SPushControlSwitch>(C2S_ActionEnumEnum.C2S_PUSH_CONTROL_SWITCH, PBData);
    }

    public static bool C2SSearchPlayer(string serrchStr)
    {
        // Same PBString shape as GetPlayerListInfo, with the seek action.
        PBString data = new PBString();
        data.value = serrchStr;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_SEEK_PLAYER, data);
    }

    public static bool C2SSearchAlliance(string AName)
    {
        // The alliance name is sent unchanged.
        PBString PBData = new PBString();
        PBData.value = AName;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_SEEK_ALLIANCE, PBData);
    }

    //支付请求
    public static bool C2SThroughArgs()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO);
    }
    //支付请求
    public static bool C2STestBuy(string goodsID, string throughArg)
    {
        // The goods id is the key and the through argument is the value.
        PBStringKeyValue PBData = new PBStringKeyValue();
        PBData.key = goodsID;
        PBData.value = throughArg;
        return Game.ClientNetWork.SendNetMessage<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_CHARGE_TEST, PBData);
    }
    //请求领取全屏奖励
    public static bool C2SFullScreenGet()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_FULL_SCREEN_REWARD);
    }

    //充值奖励
    public static bool C2SGetPayRewards()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CHARGE_INFO);
    }

    public static bool C2SSendBindInfo(int isBind)
    {
        // isBind is an int, sent as given.
        PBInt PBData = new PBInt();
        PBData.value = isBind;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_UPDATE_BIND_ID, PBData);
    }

    public static bool C2SGetBindInfo()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_BIND_ID);
    }

    //支付请求回调
    public static bool SendC2SPayCheck(int payId)
    {
        // The pay id is sent alone.
        PBInt PBData = new PBInt();
        PBData.value = payId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CHARGE_CHECK, PBData);
    }

    //限时特惠购买
    public static bool SendC2SPromotionBuy(int promotionId)
    {
        // The promotion id is the only payload.
        PBInt PBData = new PBInt();
        PBData.value = promotionId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_PROMOTION_BUY, PBData);
    }
    #region 军事相关
    //升级航母（变身）
    public static bool C2SUpGradeCV(int CVId)
    {
        // C2SUpGradeCV, C2SExchangeCV, C2SSellCV, C2SResetCVSkill, C2SAutoCured and C2SCureByMoney
        // each send one carrier id in a PBInt and differ only in action code.
        PBInt PBData = new PBInt();
        PBData.value = CVId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_QUALITY_UP_AIRCRAFTCARRIER, PBData);
    }
    //航母培养
    public static bool C2SExchangeCV(int CVId)
    {
        PBInt PBData = new PBInt();
        PBData.value = CVId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_EXCHANGE_AIRCRAFTCARRIER, PBData);
    }
    //航母布阵
    public static bool C2SArrangePlane(int CVProduceId,int gridId,int PlaneProduceId)
    {
        // Carrier, grid and plane ids go into their named fields, in that order.
        C2SBattlePlaneArrange PBData = new C2SBattlePlaneArrange();
        PBData.airCraftCarrierId = CVProduceId;
        PBData.gridId = gridId;
        PBData.battlePlaneId = PlaneProduceId;
        return Game.ClientNetWork.SendNetMessage<C2SBattlePlaneArrange>(C2S_ActionEnumEnum.C2S_ARRANGE_BATTLEPLANE, PBData);
    }
    //出售航母
    public static bool C2SSellCV(int produceId)
    {
        PBInt PBData = new PBInt();
        PBData.value = produceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_SELL_AIRCRAFTCARRIER, PBData);
    }
    //技能升级
    public static bool C2SCVSkillUP(int  cvproduceId,int skillId)
    {
        // The key holds the carrier's produce id and the value holds the skill id.
        PBIntKeyValue PBData = new PBIntKeyValue();
        PBData.key = cvproduceId;
        PBData.value = skillId;
        return Game.ClientNetWork.SendNetMessage<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_SKILL_UP_AIRCRAFTCARRIER, PBData);
    }
    //洗技能
    public static bool C2SResetCVSkill(int cvproduceId)
    {
        PBInt PBData = new PBInt();
        PBData.value = cvproduceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RESET_AIRCRAFTCARRIER, PBData);
    }
    //回血
    public static bool C2SAutoCured(int cvproduceId)
    {
        PBInt PBData = new PBInt();
        PBData.value = cvproduceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CURED_AIRCRAFTCARRIER, PBData);
    }
    public static bool C2SCureByMoney(int cvproduceId)
    {
        PBInt PBData = new PBInt();
        PBData.value = cvproduceId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CURE_AIRCRAFTCARRIER_BY_MONEY, PBData);
    }
    //通过航母配置ID买航母
    public static bool C2SBuyCV(int cvInfoId)
    {
        // C2SBuyCV and C2SGetCV send the same PBInt shape to different actions: buy and receive.
        PBInt PBData = new PBInt();
        PBData.value = cvInfoId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_BUY_AIRCRAFTCARRIER, PBData);
    }
    //通过航母产出ID领取航母
    public static bool C2SGetCV(int cvInfoId)
    {
        PBInt PBData = new PBInt();
        PBData.value = cvInfoId;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_AIRCRAFTCARRIER, PBData);
    }
    #endregion

    #region 世界奇迹
    public static bool C2S_OPEN_WONDER_WAR(int WonderID = 0)
    {
        // A WonderID of 0 means none, so the request goes without a body. Any other id is wrapped
        // in a PBInt under the same action code.
        if (WonderID == 0)
        {
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR);
        }
        else
        {
            PBInt pb = new PBInt();
            pb.value = WonderID;
            return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR, pb);
        }
    }
    public static bool C2S_CLOSE_WONDER_WAR(int WonderID = 0)
    {
        // Follows the same 0-means-empty rule as C2S_OPEN_WONDER_WAR.
        if (WonderID == 0)
        {
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR);
        }
        else
        {
            PBInt pb = new PBInt();
            pb.value = WonderID;
            return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR, pb);
        }
    }
    public static bool C2S_GET_WONDER_WAR_VIDEOS(int WonderID = 0)
    {
        // Follows the same 0-means-empty rule, for the video list.
        if (WonderID == 0)
        {
            return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS);
        }
        else
        {
            PBInt pb = new PBInt();
            pb.value = WonderID;
            return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS, pb);
        }
    }
    #endregion

    #region 热更新
    //加载完毕
    public static bool C2S_LOAD_END()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_LOAD_END);
    }
    #endregion

    #region 语言切换
    public static bool C2S_UPDATE_LANGUAGE(string languageName)
    {
        // The language name is sent unchanged.
        PBString PBData = new PBString();
        PBData.value = languageName;
        return Game.ClientNetWork.SendNetMessage<PBString>(C2S_ActionEnumEnum.C2S_UPDATE_LANGUAGE, PBData);
    }
    #endregion

    //领取激活码
    public static bool C2S_USE_SERIAL(string codeStr, int showType)
    {
        // showType goes into showErrCode; the code string is not trimmed or checked.
        C2SUseSerial pb = new C2SUseSerial();
        pb.serial = codeStr;
        pb.showErrCode = showType;
        return Game.ClientNetWork.SendNetMessage<C2SUseSerial>(C2S_ActionEnumEnum.C2S_USE_SERIAL, pb);
    }

    /// <summary>
    /// 领取信任度奖励
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool C2S_DELIVER_RESOURCE(int id)
    {
        // The id is sent as a PBInt.
        PBInt pb = new PBInt();
        pb.value = id;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_DELIVER_RESOURCE, pb);
    }

    //更换服
    /// <summary>
    /// 请求SERVERLIST
    /// </summary>
    /// <returns></returns>
    public static bool C2S_GETSERVERLIST()
    {
        // Sends an empty-body request for the server list.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_GET_SERVERS);
    }

    public static bool C2SSwitchServer()
    {
        // Sends an empty-body request; no target server is given.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_CHANGE_SERVER);
    }
   
    //查看战报（峡谷）
    public static bool C2S_WONDER_SEE_SCORE()
    {
        // Sends an empty-body request.
        return Game.ClientNetWork.SendNetEmptyMessage(C2S_ActionEnumEnum.C2S_WONDER_SEE_SCORE);
    }
    //小神同类道具使用数量统计(调试用)
    public static bool C2S_OPEN_ITEM_GROUP(int group)
    {
        // The group id is sent as a PBInt.
        PBInt pb = new PBInt();
        pb.value = group;
        return Game.ClientNetWork.SendNetMessage<PBInt>(C2S_ActionEnumEnum.C2S_OPEN_ITEM_GROUP, pb);
    }
}
