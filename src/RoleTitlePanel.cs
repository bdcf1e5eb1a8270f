/*
 * Builds a scrollable list with one row per entry of the title table, then asks the server for the
 * current title holders. The reply arrives through the GetTitleInfo event at S2CGetTitleInfo,
 * which updates rows by title id. A successful title change closes the last open UI panel and
 * forwards the new id to the object passed to InitRoleTitlePanel. InitRoleTitlePanel has to run
 * before either reply arrives, since it creates the rows and stores that object.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;


public class RoleTitlePanel : ComponentBase
{
    //职务资源列表父类
    public GameObject RoleTitleListParents;

    GameObject RoleOtherAttrbuteObj;                //属性父类初始化完通知设置anthorscroll
    private List<GameObject> TitleList = new List<GameObject>();


    void Awake()
    {
        // Awake runs once per object, so the small common header is added a single time even when
        // the list is rebuilt.
        GameObject temp = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        GameObject tempTitle = NGUITools.AddChild(gameObject, temp);
        CommonUITitleSmall title = tempTitle.GetComponent<CommonUITitleSmall>();
        title.Init("Title", 0, false);
    }


    void OnEnable()
    {
        Game.Instance.GetTitleInfo += S2CGetTitleInfo;

        Game.Instance.SetTitleSuccess += S2CSetTitleSuccess;
    }

    void OnDisable()
    {
        Game.Instance.GetTitleInfo -= S2CGetTitleInfo;

        Game.Instance.SetTitleSuccess -= S2CSetTitleSuccess;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// 设置称号成功
    /// </summary>
    /// <param name="titleId"></param>
    void S2CSetTitleSuccess(int titleId)
    {
        // The new id goes to the attribute object by SendMessage with DontRequireReceiver, so no
        // error is raised when it has no TitleChangeSuccess method.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);

        //刷新界面
        RoleOtherAttrbuteObj.SendMessage("TitleChangeSuccess", titleId, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 获取所有头衔信息
    /// </summary>
    void InitGetTitle()
    {
        LittleLoading.Open();
        GameSendMsg.C2SGetTitles();
    }

    /// <summary>
    /// 获得全部头衔
    /// </summary>
    /// <param name="titleInfo"></param>
    void S2CGetTitleInfo(S2CTitles titleInfo)
    {
        // Each server title is compared with every row. Titles with no matching row are ignored.
        foreach (PBTitle info in titleInfo.titles)
        {
            foreach(GameObject obj in TitleList)
            {
               int getId = obj.GetComponent<RoleTitlePanelList>().TitleId;
                if (info.title == getId)
                {
                    obj.GetComponent<RoleTitlePanelList>().InitTitleChange(info);
                }
            }
        }
    }

    /// <summary>
    /// 初始化界面，触发动态大小刷新并发送请求数据包
    /// </summary>
    public void InitRoleTitlePanel(GameObject attrbuteObj,int rTitleId,long userId,long roleId,string roleName)
    {
        RoleOtherAttrbuteObj = attrbuteObj;

        // Previous rows are destroyed and the list replaced, so repeated calls do not stack rows.
        if (TitleList.Count > 0)
        {
            NGUITools.DestroyChildren(RoleTitleListParents.transform);
            TitleList = new List<GameObject>();
        }
        GameObject temp = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleTitlePanelList");
        // Indexes run from 1 to the row count inclusive, and null rows are skipped.
        for (int i = 1; i <= ExlDataMgr.Title.GetRowCount(); i++)
        {
            ExlRow TempRow = ExlDataMgr.Title.GetRowByIndex(i);
            if (TempRow != null)
            {
                GameObject temprosurcelist = NGUITools.AddChild(RoleTitleListParents, temp);
                TitleList.Add(temprosurcelist);
                int titleId = (int)TempRow.GetRowField(ExlField_Title.TitleID);
                RoleTitlePanelList list = temprosurcelist.GetComponent<RoleTitlePanelList>();
                list.InitRoleTitlePanelList(titleId,rTitleId,userId,roleId,roleName);
            }
        }
       
        //通知排列UITable
        RoleTitleListParents.GetComponent<UITable>().Reposition();
        // The scroll view is taken from the parent of the list parent and is reset after the table
        // repositions.
        RoleTitleListParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        //用来获取头衔信息的
        InitGetTitle();
    }
}
