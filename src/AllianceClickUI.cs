/*
 * Handles a click on the alliance entry. An open teleport view is destroyed instead; otherwise the
 * join or main alliance panel opens and a sound plays.
 */
using UnityEngine;

public class AllianceClickUI : ComponentBase {

    void Start()
    {

    }

    void OnClick()
    {
        if (Worldteleport.Instance!=null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        InitAllianceState();
        //播放声音
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true);
        BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }

    void InitAllianceState()
    {
        // Without an alliance, the join panel opens, and the join tip is added under CenterCityUI
        // if the state is still false. With an alliance, its mail group is opened by id before the
        // main panel.
        if (!Game.AlliancesMgr.AllianceState)
        {
            WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceJoinUI");
            if (!Game.AlliancesMgr.AllianceState)
            {
                GameObject AJoinTipUIPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true, true);
                GameObject obj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, AJoinTipUIPrefab);
                obj.GetComponent<AllianceJoinTipUI>().InitAllianceTipUI(true);
            }
        }
        else
        {
            GameSendMsg.MailGroupOpen((int)net_pb.PBMailGroupType.EMailGroupAlliance, Game.AlliancesMgr.AllianceInfo.id);
            WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
        }
        // Runs after either branch, so this object takes no further clicks while the collider
        // stays disabled.
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
