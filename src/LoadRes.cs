/*
 * Drives a marker icon and a progress slider for one world data entry. InitResLoad chooses which
 * parts are visible and sets the colour and texture by type, then stores the data. Each frame
 * while the entry's res state is 2, Update looks up a march at the entry's point and sets the
 * slider from that march's time values.
 */
using System.Runtime;
using net_pb;
using UnityEngine;

public class LoadRes : MonoBehaviour
{
    public UISlider LoadSlider;

    public UISprite ForeGround;

    public UITexture texture;

    private WorldLandData myData;

    private int thistype;

    private void Awake()
    {
        LoadSlider.value = 0f;
    }

    private void Start()
    {
    }

    public void InitResLoad(int type, WorldLandData data = null)
    {
        thistype = type;
        // Type 0 hides the slider but keeps the texture, and any other type shows both. Types
        // outside 1 to 3 leave the colour and texture as they were.
        if (type != 0)
        {
            LoadSlider.gameObject.SetActive(true);
            texture.gameObject.SetActive(true);
        }
        else
        {
            LoadSlider.gameObject.SetActive(false);
            texture.gameObject.SetActive(true);
        }
        if (type == 1)
        {
            ForeGround.color = new Color(0f, 193f / 255f, 1f, 1f);
            texture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/SJ-biaojilan", true, true, true);
        }
        else if (type == 2)
        {
            ForeGround.color = new Color(12f / 255f, 1f, 67f / 255f, 1f);
            texture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/SJ-biaojilv", true, true, true);
        }
        else if (type == 3)
        {
            ForeGround.color = new Color(238f / 255f, 0f, 0f, 1f);
            texture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/SJ-biaojihong", true, true, true);
        }
        texture.MakePixelPerfect();
        myData = data;
    }

    private void Update()
    {
        if (myData == null)
        {
            return;
        }
        if (myData.res == null)
        {
            return;
        }
        if (myData.res.state != 2)
        {
            return;
        }
        PBMarchInfo pBMarchInfo = null;
        if (thistype == 1)
        {
            // Type 1 queries Game.MyMarchListMgr, and every other type queries the World
            // instance's march cache, both at the entry's point.
            pBMarchInfo = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, 5);
        }
        else
        {
            pBMarchInfo = World.Instance.GetCachedMarchByIndex(myData.res.point.x, myData.res.point.y, 5);
        }
        if (pBMarchInfo != null && pBMarchInfo.state == 5)
        {
            // A getCount of zero fills the slider. Otherwise it shows curTime / targetTime, for
            // example 30 / 120 = 0.25, and keeps its last value once curTime passes targetTime.
            if (pBMarchInfo.getCount == 0f)
            {
                LoadSlider.value = 1f;
            }
            else if (pBMarchInfo.curTime <= pBMarchInfo.targetTime)
            {
                LoadSlider.value = pBMarchInfo.curTime / pBMarchInfo.targetTime;
            }
        }
    }
}
