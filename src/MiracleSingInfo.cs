/*
 * Holds the data for one title slot and displays it as a clickable portrait. MiracleSingInfo
 * carries the title's table row, the player, and flags for whether the name is unlocked and
 * whether the title is off the shelf. MiracleSinglePre shows that data. SetNormalInfo reloads the
 * title fields from the row and clears the player, SetChangeInfo only marks the name as unlocked,
 * and both end in SetInfo, which sets the icon and labels and toggles the decorations. OnClicks
 * sends a click to the rename flow or to one of the two shared info panels on MiracleNameUI. The
 * last two MonoBehaviours have empty bodies, and BtType only holds an array of objects.
 */
using UnityEngine;

public class MiracleSingInfo 
{
    public int titleId;            // Id
    public long roleId;            // 玩家Id
    public ExlRow line;
    public string titleName;       // 名字显示的idId
    public string titleInfo;       // 描述的Id
    public string titleSort;       // 第几个表现出来
    public string Res;             // 头像
    public string playerName;      // 玩家的名字
    public bool isOff;             // 是否下架
    public long playerID;
    /// <summary>
    /// Decides whether SetInfo shows the player name and frame, and which info panel OnClicks
    /// opens.
    /// </summary>
    public bool IsOpenName;         // 是否解锁
    public long nameCD;            // 读条时间
    public IMiracleName miracleName;
    


}

/// <summary>
/// 排行榜等里面的奇迹头像
/// </summary>
public class MiracleSinglePre : MonoBehaviour
{
    public MiracleSingInfo miracleSingInfo;    // 一个区域的信息

    public IMiracleName miracleName;

    public ExlRow line;                      // 文本框
    public UITexture Icon;                    // 头像
    public UILabel MiracleName;                      // 称号
    public UILabel PlayerName;                       //名
    public UISprite BgKuang;                   // 边框
    public GameObject OffZhuangShi;                  // 大厅时候的花
    public GameObject LoseZhuangShi;                  // 战场上的花   都是擒拿展示两个只显示一个
    public UISprite bgLift;
    public UISprite bgCenter;
    public UISprite bgRight;
    public UISprite[] AllBg;

    GameObject noPlayerInfoPre;
    GameObject PlayerInfoPre;

    GameObject parent;

    MiracleChangeInfo noPlayerInfo;
    MiracleChangeInfo PlayerInfo;

    /// <summary>
    /// The parent is looked up once, but both popup prefabs are loaded again every time the object
    /// is enabled.
    /// </summary>
    void OnEnable()
    {
        if (parent == null)
        {
            parent = WorldUIMain.Instance.BottomUI.gameObject;
        }
        noPlayerInfoPre = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleNoPlayerInfoPop") as GameObject;
        PlayerInfoPre = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiraclePlayerInfoPop") as GameObject;
    }

    /// <summary>
    /// Hides every sprite in AllBg and moves nothing.
    /// </summary>
    public void SetBgPos()
    {
        for (int i = 0; i < AllBg.Length; i++)
        {
            AllBg[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// miracleSingInfo.line must be set before this call. The title texts are translated from that
    /// row, and the player name is cleared so the slot shows as unclaimed.
    /// </summary>
    public void SetNormalInfo()
    {
        miracleSingInfo.playerName = null;
        miracleSingInfo.titleName = ExlDataMgr.GetTranslation(miracleSingInfo.line.GetRowField(ExlField_Title.TitleName).ToString());
        miracleSingInfo.titleInfo = ExlDataMgr.GetTranslation(miracleSingInfo.line.GetRowField(ExlField_Title.TitleInfo).ToString());
        miracleSingInfo.titleSort = miracleSingInfo.line.GetRowField(ExlField_Title.Array).ToString();
        miracleSingInfo.Res = miracleSingInfo.line.GetRowField(ExlField_Title.Res).ToString();
        miracleSingInfo.IsOpenName = false;
        SetInfo();
    }

    /// <summary>
    /// Keeps the fields already in miracleSingInfo, so the player name must be filled in before
    /// this call.
    /// </summary>
    public void SetChangeInfo()
    {
        miracleSingInfo.IsOpenName = true;
        SetInfo();
    }

    public void SetInfo()
    {
        Icon.mainTexture = GameAssetCache.LoadTexture(miracleSingInfo.Res);

        MiracleName.text = miracleSingInfo.titleName;

        // BgKuang is null-checked and may be left unassigned. PlayerName, OffZhuangShi and
        // LoseZhuangShi are used without a check and must be assigned.
        if (miracleSingInfo.IsOpenName)
        {
            if (!PlayerName.transform.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(true);
            }
            PlayerName.text = miracleSingInfo.playerName;
            if (BgKuang != null)
            {
                if (!BgKuang.gameObject.activeSelf)
                {
                    BgKuang.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (BgKuang != null)
            {
                if (BgKuang.gameObject.activeSelf)
                {
                    BgKuang.gameObject.SetActive(false);
                }
            }
            if (PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(false);
            }
        }

        // Exactly one of the two decorations stays active: OffZhuangShi when isOff is true,
        // LoseZhuangShi otherwise.
        if (miracleSingInfo.isOff)
        {
            if (!OffZhuangShi.activeSelf)
            {
                OffZhuangShi.SetActive(true);
            }
            if (LoseZhuangShi.activeSelf)
            {
                LoseZhuangShi.SetActive(false);
            }
        }
        else
        {
            if (OffZhuangShi.activeSelf)
            {
                OffZhuangShi.SetActive(false);
            }
            if (!LoseZhuangShi.activeSelf)
            {
                LoseZhuangShi.SetActive(true);
            }
        }
    }

    public void OnClicks()
    {
        // This test comes first, so when the role's title is 1 and IsOtherInfo is 1, the rename
        // flow opens whether or not the name is unlocked.
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1 && Game.MiracleMgr.IsOtherInfo == 1)
        {
            MiracleNameUI.Single.changerName(miracleSingInfo);
        }
        else if (!miracleSingInfo.IsOpenName)
        {
            // The shared panel gets this slot's info and runs InitInfo before it is shown.
            var obj = MiracleNameUI.Single.noPlayerInfo;
            obj.miracleSingInfo = miracleSingInfo;
            obj.InitInfo();
            obj.gameObject.SetActive(true);
        }
        else
        {
            var obj = MiracleNameUI.Single.PlayerInfo;
            obj.miracleSingInfo = miracleSingInfo;
            obj.InitInfo();
            obj.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// 仅修改名字的界面
/// </summary>
public class MriacleChangeNameUI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
/// <summary>
/// 仅看到别人信息的界面
/// </summary>
public class MriacleResultInfo : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

[System.Serializable]
public class BtType
{
    public GameObject[] btType;
}
