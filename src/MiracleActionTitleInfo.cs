/*
 * One entry in the wonder battle list. It shows a march's hero name colored by side and
 * affiliation, plus a side badge, and slides in and out with an NGUI TweenPosition. Add*Tween
 * moves it from an off-screen x (_ground or _action) to x 0, and checkData then snaps y to its
 * slot. Del*Tween moves it from x 0 back out, and DleALoserInfo tells MiracleActioningUI.Single
 * which side lost an entry before destroying the object. The list owner sets miracleData,
 * TitleIndex and TweenPosY before calling SetTitleInfo or any tween.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 具体游戏中的组件
/// 
/// </summary>

public class MiracleActionTitleInfo : MonoBehaviour
{
    #region Unity
    public UILabel ActionLable;
    public UISprite SelectBg;
    public UISprite SelectTou;
    public UITexture SelectTex;
    public GameObject SelectObj;

    /// <summary>
    /// Duration of every tween in this class.
    /// </summary>
    public float upTime = 0.3f; //回弹的时间
    /// <summary>
    /// Off-screen x on the negative side: AddGBoundTween starts here, and DelGBoundTween and
    /// DelGLoserTween end here.
    /// </summary>
    float _ground = -311;    //移到对方场地横坐标
    public float groundPosx
    {
        get { return _ground; }
        set 
        { 
            _ground = value; 
        }
    }

    /// <summary>
    /// Off-screen x on the positive side, used by AddABoundTween, DelABoundTween and
    /// DelALoserTween.
    /// </summary>
    float _action = 311;     //移到己方场地横坐标
    public float actionPosx
    {
        get { return _action; }
        set 
        { 
            _action = value; 
        }
    }
    #endregion

    #region Method

    /// <summary>
    /// Set by SetLoseColor and never cleared here, so later SetSelectColorRed or SetSelectColorBule
    /// calls leave the black badge alone.
    /// </summary>
    bool IsLoser;
    int _thisIndex;
    float _thisObjPosY;  //当前坐标
    float _thisObjPosX;  //当前坐标
    IMiracle _mriacleData;

    Color _thisColor;           //名称显示颜色
    /// <summary>
    /// Slot number in the list; checkData places the entry at y = -(byy * TitleIndex).
    /// </summary>
    int _titleIndex;            //title 波幅中的容器编号
    net_pb.PBRss _pbRss;
    /// <summary>
    /// Holds the single finish callback so the callback can remove itself from tc when it runs.
    /// </summary>
    List<EventDelegate> tweenEvtList;  //tween
    TweenPosition tc;

    /// <summary>
    /// Target y for every tween here, while the start y is the object's current local y.
    /// </summary>
    public float TweenPosY
    {
        get { return _thisObjPosY; }
        set { _thisObjPosY = value; }
    }
    public float TweenPosX
    {
        get { return _thisObjPosX; }
        set { _thisObjPosX = value; }
    }
    public int TweenIndex
    {
        get { return _thisIndex; }
        set { _thisIndex = value; }
    }

    public int TitleIndex
    {
        get { return _titleIndex; }
        set { _titleIndex = value; }
    }

    public IMiracle miracleData
    {
        get { return _mriacleData; }
        set { _mriacleData = value; }
    }

    /// <summary>
    /// Name colors follow the same rules as MiracleActionInfoPop.SetTitleInfo. In addition, the
    /// badge is red for enemies and blue for friendly entries.
    /// </summary>
    public void SetTitleInfo(net_pb.PBRss pbRss = null)
    {
        _pbRss = pbRss;
        if (_pbRss==null)
	    {
            return;
	    }

        if (Game.MiracleMgr.MriacleWorld != null)
        {

            if (miracleData.Fight == 1)     //1为攻击方
            {
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                { 
                    _thisColor = MiracleMgr.redColor;
                    SetSelectColorRed();
                }
                else
                {
                    SetSelectColorBule();

                    if (miracleData.MriacleMarch.originAllianceId == Game.AlliancesMgr.AllianceInfo.id)
                    {
                        if (miracleData.MriacleMarch.roleId == Game.Instance.ClientRoleInfo.role_id)
                        {
                            _thisColor = MiracleMgr.blueColor;
                        }
                        else
                        {
                            _thisColor = MiracleMgr.qingseColor;
                        }
                    }
                    else
                    {
                        _thisColor = MiracleMgr.whiteColor;
                    }
                    

                }
            }
            else if (miracleData.Fight == 2)    //2 为防守方
            {
                // Blue is applied first and replaced by red below when the wonder is held by
                // another alliance.
                SetSelectColorBule();
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    if (miracleData.MriacleMarch.roleId == Game.Instance.ClientRoleInfo.role_id)
                    {
                        _thisColor = MiracleMgr.blueColor;
                    }
                    else
                    {
                        _thisColor = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    SetSelectColorRed();
                    _thisColor = MiracleMgr.redColor;
                }

                
            }
        }
        // During the WAR stage, the march recorded in LosepPlayer is shown gray, overriding its
        // side color.
        if ((Game.MiracleMgr.LosepPlayer != null) && (Game.MiracleMgr.MiracleTitle != null) && Game.MiracleMgr.MiracleTitle.waring_state == (int)ProWarStage.WAR)
        {
            if (Game.MiracleMgr.LosepPlayer.MriacleMarch.marchId == miracleData.MriacleMarch.marchId)
            {
                _thisColor = MiracleMgr.grayColor;
            }
        }
        
        ActionLable.text = "(" + _mriacleData.MriacleMarch.originAllianceTag + ")" + _mriacleData.MriacleMarch.heroName;
        ActionLable.color = _thisColor; 
    }

    //组件从右侧向左侧串中间移动
    public void AddGBoundTween()
    {
        // A fresh list is made on each call, so the callback removed later is the one registered
        // by this tween.
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add( new EventDelegate(checkData));

        
        // Begin returns the TweenPosition on this object, adding one if needed. SetOnFinished
        // replaces its finish callbacks, and ResetToBeginning followed by PlayForward restarts
        // from the new from point even if an earlier tween was running.
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(_ground, gameObject.transform.localPosition.y, 0f);
        tc.to = new Vector3(0f, _thisObjPosY, 0f);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    //组件从左侧向中间移动
    public void AddABoundTween()
    {
        // Mirror of AddGBoundTween that enters from the _action side.
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(checkData));
        
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(_action, gameObject.transform.localPosition.y, 0f);
        tc.to = new Vector3(0f, _thisObjPosY, 0f);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

     //组件中间向右边移动  并删除
    public void DelGBoundTween()
    {
        GUIDebugger.AddDebugString("teween dddd");
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(DleALoserInfo));
        // The badge is hidden before the entry slides out.
        ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0f, gameObject.transform.localPosition.y, 0f);
        tc.to = new Vector3(_ground, _thisObjPosY, 0f);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    //左侧攻击方或防守方  loser变灰
    public void DelGLoserTween()
    {
        // Moves along the same path with the same finish callback as DelGBoundTween.
        GUIDebugger.AddDebugString("teween dddd  loser");
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(DleALoserInfo));
        ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0f, gameObject.transform.localPosition.y, 0f);
        tc.to = new Vector3(_ground, _thisObjPosY, 0f);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    //中间向左边移动  并删除
    public void DelABoundTween()
    {
        GUIDebugger.AddDebugString("teween aaaaaaaaaa");
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(DleALoserInfo));
        ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0f, gameObject.transform.localPosition.y, 0f);
        tc.to = new Vector3(_action, _thisObjPosY, 0f);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    //右侧攻击方或防守方   loser变灰
    public void DelALoserTween()
    {
        // Moves along the same path with the same finish callback as DelABoundTween.
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(DleALoserInfo));
        GUIDebugger.AddDebugString("name = " + miracleData.MriacleMarch.heroName + "teween aaaaaaaaaa  loser");
        ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0f, gameObject.transform.localPosition.y, 0f);
        tc.to = new Vector3(_action, _thisObjPosY, 0f);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    /// <summary>
    /// Runs when an outgoing tween finishes. A Fight of 1 is reported through ActionSingleTween and
    /// a Fight of 2 through GuardSingleTween, while any other value reports nothing.
    /// DestroyImmediate then removes the object in the same frame, so nothing may use this entry
    /// afterwards.
    /// </summary>
    void DleALoserInfo()
    {
        tc.RemoveOnFinished(tweenEvtList[0]);

        GUIDebugger.AddDebugString("name = " + miracleData.MriacleMarch.heroName + " 回调。。。。。。。回调。。。。。。回调");

        if (miracleData!=null)
        {
            GUIDebugger.AddDebugString("DleALoserInfo............miracleData     Fight   :" + miracleData.Fight + "    miracleData.Index = " + miracleData.Index + "   TitleIndex = " + TitleIndex);
            if (miracleData.Fight == 1)
            {
                 GUIDebugger.AddDebugString("调用攻击删除");
                MiracleActioningUI.Single.ActionSingleTween(miracleData);
            }
            else if (miracleData.Fight == 2)
            {
                 GUIDebugger.AddDebugString("调用防守删除");
                MiracleActioningUI.Single.GuardSingleTween(miracleData);
            }
        }
        else
        {
            GUIDebugger.AddDebugString("数据为空");
        }
        
        DestroyImmediate(this.gameObject);
    }


    public void SetTitleColor()
    {
    }
    /// <summary>
    /// SetActive is called only when the badge's current state differs from IsShow.
    /// </summary>
    public void ShowSelectObj(bool IsShow = false)
    {
        if (IsShow == false)
	    {
            if (SelectObj.activeSelf)
            {
                SelectObj.SetActive(IsShow);
            }
	    }
        else
        {
            if (!SelectObj.activeSelf)
            {
                SelectObj.SetActive(IsShow);
            }
        }
       
       
    }

    /// <summary>
    /// Has no effect once SetLoseColor has run.
    /// </summary>
    public void SetSelectColorRed()
    {
        if (IsLoser== false)
        {
            SelectBg.color = MiracleMgr.RedPColor;
            SelectTou.color = MiracleMgr.RedPColor;
            SelectTex.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-iconlianmengzhanzheng");
           
        }
        
        
    }
    public void SetSelectColorBule()
    {
        if (IsLoser == false)
        {
            SelectBg.color = MiracleMgr.bulePColor;
            SelectTou.color = MiracleMgr.bulePColor;
            SelectTex.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-zhanzhengfangyu");
        }
        
    }

    /// <summary>
    /// Grays the label and blackens the badge. Only the badge is locked by IsLoser; a later
    /// SetTitleInfo call still sets the label color again.
    /// </summary>
    public void SetLoseColor()
    {
        IsLoser = true;
        ActionLable.color = MiracleMgr.grayColor;
        SelectBg.color = MiracleMgr.BlackPColor;
        SelectTou.color = MiracleMgr.BlackPColor;
    }


    /// <summary>
    /// Opens the popup for this entry with the record passed to the last SetTitleInfo call.
    /// </summary>
    public void OnClicks()
    {
        MiracleActioningUI.Single.ShowPopInfo(_mriacleData, _pbRss);
    }

    void checkData()
    {
        tc.RemoveOnFinished(tweenEvtList[0]);
        // Keeps x and snaps y to the slot; e.g. byy 60 and TitleIndex 3 give y = -180.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -(MiracleActioningUI.byy * TitleIndex), gameObject.transform.localPosition.z);
    }
    #endregion
}
