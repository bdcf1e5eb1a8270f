/// <summary>
/// Manages one shared loading overlay through static state, so Open and Close can be called from
/// anywhere. Open creates the overlay under the MyUI layer's camera on first use, shows it and arms
/// an auto-close timer. The Update of a LittleLoading component in the scene counts that timer down
/// and, after waitTime, also shows its loadingObj. Close cancels both and hides everything at once.
/// While the overlay is up the Android back-button manager is switched off, and either closing path
/// switches it back on.
/// </summary>
public class LittleLoading : UnityEngine.MonoBehaviour
{
    // 小加载前缀
    // 小界面
    private static UnityEngine.GameObject littleObj;

    // 小界面的prefab
    private static UnityEngine.GameObject littleprefab;


    // 父级
    private static UnityEngine.GameObject littleParents;

    private static int LoadDepth = -550;

    private static float tick_time = default(float) + 3f; //初始3s；

    private static float waitTime = default(float) + 0.6f;

    public UnityEngine.GameObject loadingObj;

    private static UnityEngine.GameObject tempLoadingObj;

    // 延迟显示loadingObj的时间点
    private static float nextTime = default(float);

    // 开始“黄圈”的创建
    private static bool isBegin = default(bool);

    // Use this for initialization
    private void Start()
    {
        if (loadingObj != null)
        {
            loadingObj.SetActive(false);
        }

        // Kept static so that the static Close can hide this component's loadingObj.
        tempLoadingObj = this.loadingObj;
    }
    
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        if (disappear)
        {
            tick_time -= UnityEngine.Time.deltaTime;
            if (tick_time <= 0f)
            {
                littleObj.SetActive(false);
                //小菊花关闭等待时， 主界面的菊花也关闭；
                if (loadingObj != null)
                {
                    loadingObj.SetActive(false);
                }
                if (Game.AndroidBackBtnMgr != null)
                {
                    Game.AndroidBackBtnMgr.ifOpen = true;
                }

                disappear = false;
            }
        }
        // 等待一段时间后 显示loadingObj；
        if (isBegin && UnityEngine.Time.realtimeSinceStartup > nextTime)
        {
            setObjActive();
                isBegin = false;
        }
    }

    //弱网状态
    private static bool disappear;

    public static void Open(float closetime = 3f)
    {
            if (Game.AndroidBackBtnMgr != null)
            {
                Game.AndroidBackBtnMgr.ifOpen = false;
            }

            littleParents = NGUITools.FindCameraForLayer(UnityEngine.LayerMask.NameToLayer("MyUI")).gameObject;
        
        tick_time = closetime;
        // The timeout is padded by 15 s: Open(3) closes after 18 s unless Close comes first, and
        // Open(0) or less never auto-closes.
        tick_time += 15f;

        if (LittleLoading.littleprefab == null)
        {
                LittleLoading.littleprefab = (UnityEngine.GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/LittleLoading", false, true, true);
        }

        if (LittleLoading.littleObj == null)
        {
                LittleLoading.littleObj = NGUITools.AddChild(littleParents, littleprefab);

                UIPanel panel = littleObj.GetComponent<UIPanel>();
                // Depth 200 places the overlay over panels of lower depth; it is set again on
                // every open.
                panel.depth = 200;

            littleObj.transform.localPosition = new UnityEngine.Vector3(0, 45, LoadDepth);
        }

        if (LittleLoading.littleObj != null)
        {
            LittleLoading.littleObj.SetActive(true);

                UIPanel panel = littleObj.GetComponent<UIPanel>();
                panel.depth = 200;
        }

        if (closetime <= 0)
        {
            LittleLoading.disappear = false;
        }
        else
        {
            LittleLoading.disappear = true;
        }

            // Clearing the cached prefab makes every later Open load it again through
            // GameAssetCache.
            LittleLoading.littleprefab = null;

        // 延迟waitTime后显示loadingObj
        isBegin = true;
        nextTime = UnityEngine.Time.realtimeSinceStartup + waitTime;
    }

    private void setObjActive()
    {
        if (this.loadingObj != null)
        {
            this.loadingObj.SetActive(true);
        }
    }

    // 关闭界面 
    public static void Close()
    {
        // Cancels the pending delayed show so loadingObj does not appear after closing.
        isBegin = false;

        if (LittleLoading.littleObj != null)
        {
            if (tempLoadingObj != null)
            {
                tempLoadingObj.SetActive(false);
            }

            LittleLoading.disappear = false;
                LittleLoading.littleObj.SetActive(false);

                if(Game.AndroidBackBtnMgr != null) 
                { 
                    Game.AndroidBackBtnMgr.ifOpen = true; 
                }
        }
    }
}
