/*
 * Shows one requirement row: either a required building with its level, or a resource amount
 * against the player's local stock. Each Init method toggles the child objects for its kind before
 * filling labels and icon.
 */
using UnityEngine;

public class BuildingRecourcesItem : MonoBehaviour
{
    public UILabel buildingName;
    public UILabel buildingLv;
    public UITexture Icon;     //资源图片
    public UILabel BuildingRecourceNum;    //需求资源数量

    public GameObject buildingObj;         //建筑物obj

    public GameObject buildingRecourcesObj;   //资源obj

    void Start()
    {

    }

    /// <summary>
    /// 显示建筑需求
    /// </summary>
    /// <param name="buildingID">建筑ID</param>
    /// <param name="level">建筑等级</param>
    public void InitBuildingRequire(int buildingID, int level)
    {
        // Only the resource object is hidden here; a missing Building row returns and leaves the
        // labels unchanged.
        buildingRecourcesObj.SetActive(false);
        ExlRow line = ExlDataMgr.Building.GetRowById(buildingID);     //依据建筑ID
        if (line == null)
        {
            return;
        }

        string building = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_Building.BuildingName));      //建筑名称
        this.buildingName.text = building + " " + ExlDataMgr.GetText((int)TextForMatConst.COMMON_LEVEL);                  //设置建筑资源名称
        this.buildingLv.text = level.ToString();        //设置建筑等级
    }

    /// <summary>
    /// 显示资源需求
    /// </summary>
    /// <param name="type">资源类型</param>
    /// <param name="count">数量</param>
    public void InitResoureceRequire(ResourceType type, int count)
    {
        buildingObj.SetActive(false);
        buildingRecourcesObj.SetActive(true);

        long localNumber = 0;                //资源数量
        string path = string.Empty;          //资源图
        // Types outside these three cases keep a stock of 0 and an empty icon path.
        switch (type)
        {
            case ResourceType.ESilver:       //银币
                {
                    localNumber = Game.LocalResMgr.GetLocalSilver();
                    path = "Textures/Item/ICON-DJ-you";
                }
                break;
            case ResourceType.EStone:        //石油
                {
                    localNumber = Game.LocalResMgr.GetLocalStone();
                    path = "Textures/Item/ICON-DJ-shiyou";
                } 
                break;

            case ResourceType.EWood:         //电力
                {
                    localNumber = Game.LocalResMgr.GetLocalWood();
                    path = "Textures/Item/ICON-DJ-dianli";
                }
                break;
        }

        // Enough stock sets the label white and prefixes an NGUI inline colour tag. Otherwise the
        // first UIWidget found, which in Unity's search includes the label itself, turns red. For
        // example, stock 800 against a need of 1000 is red, shown as stock/need through
        // CoinFormat.
        if (localNumber >= count)  //资源数量大于等于需要的数量时
        {
            BuildingRecourceNum.color = Color.white;
            BuildingRecourceNum.text = "[3C160E]"+GameCoinUtil.CoinFormat(localNumber) + "/" + GameCoinUtil.CoinFormat(count);//已有资源数量/需要资源数量
            
        }
        else
        {
            BuildingRecourceNum.GetComponentInChildren<UIWidget>().color = Color.red;
            BuildingRecourceNum.text = GameCoinUtil.CoinFormat(localNumber) + "/" + GameCoinUtil.CoinFormat(count);//少于需要的资源数量，则文字显示红色
        }

        this.Icon.mainTexture = GameAssetCache.LoadTexture(path, true, true);     //加载资源图

    }


}
