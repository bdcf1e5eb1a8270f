/*
 * Shows one plane. Init takes the plane at a list index and looks up its table row. It then sets
 * the icon, name and level text in the quality color and adds one star child per PlaneStart value.
 */
using UnityEngine;

public class FleetFlyItemElement : MonoBehaviour
{
    public UILabel FlyNameLab;
    public UILabel FlyLvLab;
    public UITexture FlyIcon;
    public UISprite FlyKuang;
    public GameObject StarParent;
    /// <summary>
    /// Loaded on the first Init and reused for every star added afterwards.
    /// </summary>
    GameObject starSprPrefab;
    void Start()
    {
    }


    public void Init(int flyindex)
    {
        if (starSprPrefab == null)
        {
            starSprPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr", false, true, true);
        }
        // Indexing throws when flyindex is out of range; for a positive row,
        // FleetCradFlyItem.FlyInit passes only indices below the list count.
        net_pb.PBPlaneInfo pBPlaneInfo = Game.FleetCardMgr.GetNewAllPlane()[flyindex];
        int plane_id = pBPlaneInfo.plane_id;
        ExlRow rowById = ExlDataMgr.AirPlane.GetRowById(plane_id);
        if (rowById == null)
        {
            return;
        }
        FlyIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane_id), true, true, true);
        int num = (int)rowById.GetRowField(ExlField_AirPlane.PlaneQuality);
        FlyKuang.color = AirItemList.GetqualityLineIcon(num);
        FlyNameLab.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_AirPlane.PlaneName).ToString());
        FlyNameLab.color = AirItemList.GetqualityLineIcon(num);
        this.FlyLvLab.text = ExlDataMgr.GetText(2000173) + pBPlaneInfo.level;
        this.FlyLvLab.color = AirItemList.GetqualityLineIcon(num);
        int qua = (int)rowById.GetRowField(ExlField_AirPlane.PlaneStart);
        this.SetPlaneStar(qua);
    }

    /// <summary>
    /// Stars are spaced 32 units apart and centered on StarParent; for example, qua = 3 places them
    /// at x = -32, 0 and 32. A qua of zero or less adds no stars.
    /// </summary>
    private void SetPlaneStar(int qua)
    {
        int num = 0;
        for (int i = 0; i < qua; i++)
        {
            GameObject g = NGUITools.AddChild(this.StarParent, starSprPrefab);
            Vector3 localPosition = new Vector3(-16f * (float)(qua - 1) + (float)num * 32f, 0f, 0f);
            g.transform.localPosition = localPosition;
            num++;
        }
    }
}
