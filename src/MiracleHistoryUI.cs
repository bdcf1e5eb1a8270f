/*
 * Runs the miracle battle history window: InitVideoRss asks the server for a wonder's war videos,
 * and when the video-list event fires InitVideo builds one MiracleHistoryItem per video from
 * Game.MiracleMgr.AttackVideoList, starting from the last entry. That last entry becomes
 * LastAttckVideo, which each item reads while colouring itself, and the shared play button sits on
 * whichever row SetPlayPos last matched. playIndex holds that row's fightId and ClickPlayBt sends
 * it to show the fight.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MiracleHistoryUI : ComponentBase
{
    public static MiracleHistoryUI Single;

    public UILabel titletext;  //标题
    public UILabel titleText;  //标题
    public UILabel actionText;  //标题
    public UILabel guardText;   //标题
    public GameObject titleInfo;
    public GameObject ActionDou;

    public UITable HistoryList;//战报列表
    public GameObject miraclePlay;//播放按钮
    public GameObject MiraclePlay;//播放按钮
    private GameObject miracleHistoryItem;//战报
    List<MiracleHistoryItem> _histotyItemList;
    public int playIndex;//播放场次

    private PBRss _pb;

    public PBAttackVideo LastAttckVideo;

    void Start()
    {
        titletext.text = ExlDataMgr.GetText(7008);
        titleText.text = ExlDataMgr.GetText(7009);
        actionText.text = ExlDataMgr.GetText(7010);
        guardText.text = ExlDataMgr.GetText(7011);
    }

    void OnEnable()
    {
        // Single is set here so items reach the open instance; the event subscription is undone in
        // OnDisable.
        Single = this;
        miraclePlay = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryPlay");
        miracleHistoryItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryItem");
        Singleton<Game>.Instance.OnS2CMiracleVideoListEvt += InitVideo;
        LittleLoading.Open(3);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CMiracleVideoListEvt -= InitVideo;

        // Every child row, the play button included, is hidden on close.
        for (int i = 0; i < HistoryList.gameObject.transform.childCount; i++)
        {
            var go = HistoryList.gameObject.transform.GetChild(i).gameObject;
            go.SetActive(false);
        }
    }

    //播放打仗视频
    public void InitVideoRss(PBRss pb=null)
    {
        _pb = pb;
        // Type 4 requests with id 0 and other types with the record's wonderId; pb must not be
        // null despite its default, since its type is read at once.
        if (_pb.type == 4)
        {
            GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS(0);
        }
        else
        {
            GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS(_pb.wonderId);
        }
    }

    //初始化创建战披露
    void InitVideo()
    {
        Debug.Log("Video  list  " + Game.MiracleMgr.AttackVideoList.Count);
        if (titleInfo.activeSelf)
            titleInfo.SetActive(false);

        if(!ActionDou.activeSelf)
            ActionDou.SetActive(true);

        if (Game.MiracleMgr.AttackVideoList != null && Game.MiracleMgr.AttackVideoList.Count > 0)
        {
            if (MiraclePlay == null)
            {
                MiraclePlay = NGUITools.AddChild(HistoryList.gameObject, miraclePlay);
                MiraclePlay.SetActive(false);
            }

            _histotyItemList = new List<MiracleHistoryItem>();
            var clen = 0;
            // Names count*1000-1-i keep one digit count and rise as i falls, e.g. 3 videos give
            // 2997, 2998, 2999 for i 2, 1, 0.
            clen = Game.MiracleMgr.AttackVideoList.Count * 1000 - 1;
            var maxIndex = Game.MiracleMgr.AttackVideoList.Count - 1;
            // Set before the loop because each SetItemInfo compares against it.
            LastAttckVideo = Game.MiracleMgr.AttackVideoList[maxIndex];
            var items = CloneInner<MiracleHistoryItem>(HistoryList, maxIndex + 1, miracleHistoryItem);
            // Walks downward so _histotyItemList starts with the last video; i also drives each
            // row's alternating background.
            for (int i = maxIndex; i >= 0; i--)
            {
                var item = items[i];
                item.SelfInfo = Game.MiracleMgr.AttackVideoList[i];
                item.name = (clen - i).ToString();
                item.SetItemInfo(i);
                _histotyItemList.Add(item);
            }

            SetPlayPos(LastAttckVideo);
            HistoryList.RepositionLate();
        }
        else
        {
            if (!titleInfo.activeSelf)
                titleInfo.SetActive(true);
            if (ActionDou.activeSelf)
                ActionDou.SetActive(false);

            LastAttckVideo = null;
        }
    }

    //设置播放按钮位置
    public void SetPlayPos(PBAttackVideo Video)
    {
        if (_histotyItemList != null && _histotyItemList.Count > 0)
        {
            for (int i = 0; i < _histotyItemList.Count; i++)
            {
                // Rows are matched by fightId; with no match the play button and playIndex stay
                // unchanged.
                if (_histotyItemList[i].SelfInfo.fightId == Video.fightId)
                {
                    MiraclePlay.transform.parent = _histotyItemList[i].gameObject.transform;
                    MiraclePlay.transform.localPosition = Vector3.zero;
                    MiraclePlay.SetActive(true);
                    playIndex = Video.fightId;
                    return;
                }
            }
        }
    }

    //播放视频点击
    public void ClickPlayBt()
    {
        //播放按钮点击
        GameSendMsg.C2SShowFight(playIndex);
    }

    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(WorldUIMain.UIType.MiracleHistoryUI);
    }
}
