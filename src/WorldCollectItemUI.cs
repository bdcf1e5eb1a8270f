/*
 * Shows one bookmark row from a server bookmark record. Init copies the record's name, point and
 * type-based icon into the widgets and keeps the record. The row's buttons then act on that
 * record: delete it, jump the world view to its tile, or open the edit window filled in with it.
 */
using UnityEngine;
using net_pb;

public class WorldCollectItemUI : MonoBehaviour
{
    public UILabel Name;
    public UILabel Position;
    public UITexture Icon;

    private int id;
    private GameObject parent;
    private S2CBookMarkInfo data;

    public void Init(S2CBookMarkInfo info)
    {
        data = info;
        Name.text = info.name;
        // The [u] and [/u] tags are NGUI markup that underline the coordinates.
        Position.text = ": [u] X:" + info.point.x + " Y:" + info.point.y + "[/u]";
        id = info.id;

        string path = "Textures/NewCommonIcons/";
        // Types 1 to 3 each add an icon name. Any other type leaves the path as the bare folder.
        if (info.type == 1)
        {
            path += "SJ-favorite";
        }
        else if (info.type == 2)
        {
            path += "SJ-friendly";
        }
        else if (info.type == 3)
        {
            path += "SJ-enemy";
        }
        Icon.mainTexture = GameAssetCache.LoadTexture(path);
        Icon.MakePixelPerfect();
    }

    public void OnDelete()
    {
        GameSendMsg.C2SBookMarkDelete(data.id);
    }

    public void OnGoto()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        // The stored point is in view coordinates, so it is converted back to unit coordinates
        // before the world is moved and the land is looked up. The blink runs only when that land
        // and its object are loaded.
        WorldUnit unit = World.TransformViewUnitToUnit(data.point.x, data.point.y);
        World.Instance.GotoPositionByUnit(unit.x, unit.y);
        WorldLandData land = World.Instance.GetWorldLandData(unit.x, unit.y);
        if(land != null && land.worldLandObj != null)
        {
            land.worldLandObj.SetBlinkEffect(unit.x, unit.y);
        }
    }

    public void OnEdit()
    {
        ComponentBase comBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldCollectEditUI");
        WorldCollectEditUI collectUI = (WorldCollectEditUI)comBase;
        collectUI.Init(data.point.x, data.point.y, data.name, id);
    }
}
