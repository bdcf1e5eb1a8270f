/*
 * Queues resource and coin changes and shows them one at a time as pooled GetResNumItem labels. It
 * also spawns pooled GetResEffectControl effects from a start point chosen by the current collect
 * mode. Callers set the mode with InitClickPos or InitClickQuest, then call InitRes, which queues
 * one entry per nonzero amount and may start effects. Update takes one entry off the queue every
 * DealyTime seconds. getResState picks the effect origin: 1 for fixed points, 2 for a clicked city
 * position, 3 for the quest point and 4 for a given position. A quest reward event moves mode 3
 * back to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetResourceNumEffect : MonoBehaviour {
    //读取资源/金币的父类
    public GameObject ItemParent;
    public GameObject ItemParentGold;
    //动画的父类
    public GameObject effectParent;
    public GameObject CenterPoint;
    public GameObject LeftPoint;
    public GameObject RightPoint;
    public GameObject QuestGetPoint;
    /// <summary>
    /// Seconds between two queued labels, measured in real time, so Time.timeScale does not affect
    /// it.
    /// </summary>
    public float DealyTime = 1.5f;
    /// <summary>
    /// Real time after which Update may show the next entry. It starts at 0, so the first entry
    /// appears on the next frame.
    /// </summary>
    private float nextShowTime;
    GameObject itemprefab;
    GameObject controlPrefab;
    /// <summary>
    /// Object that Instance creates when no component exists in the scene. It is static, so a later
    /// lookup reuses it instead of adding another.
    /// </summary>
    static GameObject go;
    static GetResourceNumEffect _instance;
    /// <summary>
    /// Switched on by InitRes once the queue has entries; Update returns at once before that.
    /// </summary>
    bool canUpdate;
    //移动到原料的点
    Vector3 toOilVector = Vector3.zero;
    Vector3 toUraniumVector = Vector3.zero;
    Vector3 toElectricityVector = Vector3.zero;
    /// <summary>
    /// Parent for new and reused labels, set by InitRes and by Update from each entry it takes off
    /// the queue.
    /// </summary>
    GameObject tempItemParent;
    List<GetResNumItem> total = new List<GetResNumItem>();
    int tempPosType = -1;
    List<ResCountItemEntry> resItemList = new List<ResCountItemEntry>();
    /// <summary>
    /// Collect mode read by InitEffect: -1 before any call, 1 default, 2 clicked resource, 3 quest,
    /// 4 collect at a given position.
    /// </summary>
    int getResState = -1;
    Vector3 targetPos = Vector3.zero;
    List<GetResEffectControl> totalControl = new List<GetResEffectControl>();
    int lastLandId = 0;
    /// <summary>
    /// Set by InitClickQuest and cleared by QuestSuccess. While it is true, InitRes does not reset
    /// the mode to 1.
    /// </summary>
    bool isQuest = false;
    public static GetResourceNumEffect Instance
    {
        get
        {
            // Lookup order: the cached instance, then any component in the scene, then the prefab
            // added under the world UI's CenterCityUI.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GetResourceNumEffect>();
                if (_instance == null)
                {
                    GameObject obj =
                        GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResourceNumEffect", false, true, true) as GameObject;
                    if (go == null)
                    {
                        go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
                    }
                    _instance = go.GetComponent<GetResourceNumEffect>();
                }
            }
            return _instance;
        }
    }

    public void Init() {

    }
    void Start() {
        Game.Instance.QuestRewardSuccessEvent += QuestSuccess;
        itemprefab =
            GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResNumItem", false, true, true) as GameObject;
        controlPrefab =
        GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResEffectControl", false, true, true) as GameObject;
        // The prefabs must be loaded before GetFreeItem runs. This first call builds one hidden
        // label under ItemParent, because tempItemParent is still null.
        GetFreeItem().InitNull();
    }
    void OnDestroy()
    {
        Game.Instance.QuestRewardSuccessEvent -= QuestSuccess;
    }
    void QuestSuccess() {
        if (getResState == 3)
        {
            isQuest = false;
            getResState = 1;
        }
    }

    void Update() {
        if (!canUpdate) { return; }
        // Example: with DealyTime 1.5 and three entries queued at once, they appear at about 0,
        // 1.5 and 3 s. Each entry is removed from the front after it is shown.
        if (Time.realtimeSinceStartup > nextShowTime) {
            nextShowTime = Time.realtimeSinceStartup + DealyTime;
            if (resItemList == null || resItemList.Count <= 0)
            {
                return;
            }
            if (resItemList[0] != null)
            {
                tempItemParent = resItemList[0].Parent;
                GetFreeItem().Init(resItemList[0].ResType, resItemList[0].ResCount,
                    resItemList[0].IsUp);
                resItemList.Remove(resItemList[0]);
            }
        }
    }
    //找到可以使用的item
    GetResNumItem GetFreeItem()
    {
        // Reuses the first inactive label and activates it. Otherwise it adds a new label under
        // tempItemParent (ItemParent if none is set) at 0.8 scale and adds it to the pool.
        for (int i = 0; i < total.Count; i++)
        {
            if (total[i] != null && total[i].gameObject != null && !(total[i].gameObject.activeSelf))
            {
                total[i].SetGoActive(true);
                // Reparenting lets a pooled item move between the resource row and the gold parent
                // chosen by the InitRes that queued the entry being shown.
                total[i].transform.parent = tempItemParent.transform;
                return total[i];
            }
        }
        if (tempItemParent == null) {
            tempItemParent = ItemParent;
        }
        GameObject item = NGUITools.AddChild(tempItemParent, itemprefab);
        item.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
        GetResNumItem newItemView = item.GetComponent<GetResNumItem>();
        total.Add(newItemView);
        return newItemView;
    }
    /// <summary>
    /// 初始化读取资源
    /// </summary>
    /// <param name="posType">坐标系</param>
    /// <param name="elecCount">显示电量</param>
    /// <param name="oilCount">显示石油</param>
    /// <param name="urainCount">显示铀</param>
    /// <param name="goldCount">显示金币</param>
    /// <param name="chipCount">显示技术点</param>
    public void InitRes(int posType, long elecCount = 0, long oilCount = 0, long urainCount = 0, long goldCount = 0, long chipCount = 0)
    {
        // Entries are queued in the order electricity (1), oil (2), uranium (3), gold (4), chip
        // (5), and zero amounts are skipped. Positive amounts of the first three also start effect
        // 12, 11 or 10 unless the mode is 2. Example: InitRes(0, 100, 0, -20) queues +100
        // electricity and -20 uranium under ItemParent and starts only effect 12.
        tempPosType = posType;
        // Remembers where this call's entries begin, so the loop below stamps tempItemParent only
        // on them and earlier queued entries keep their own parent.
        int firstNewIndex = resItemList.Count;
        if (posType == 0) {
            tempItemParent = ItemParent;
        } else {
            tempItemParent = ItemParentGold;
        }
        if (elecCount != 0)
        {
            ResCountItemEntry elecItem = new ResCountItemEntry();
            elecItem.ResType = 1;
            elecItem.ResCount = elecCount;
            if (elecCount > 0)
            {
                elecItem.IsUp = true;
                if (getResState != 2)
                {
                    InitEffect(12);
                }
            }
            else
            {
                elecItem.IsUp = false;
            }
            resItemList.Add(elecItem);
        }
        if (oilCount != 0)
        {
            ResCountItemEntry oilItem = new ResCountItemEntry();
            oilItem.ResType = 2;
            oilItem.ResCount = oilCount;
            if (oilCount > 0)
            {
                oilItem.IsUp = true;
                if (getResState != 2)
                {
                    InitEffect(11);
                }
            }
            else
            {
                oilItem.IsUp = false;
            }
            resItemList.Add(oilItem);
        }
        if (urainCount != 0)
        {
            ResCountItemEntry urainItem = new ResCountItemEntry();
            urainItem.ResType = 3;
            urainItem.ResCount = urainCount;
            if (urainCount > 0)
            {
                urainItem.IsUp = true;
                if (getResState != 2)
                {
                    InitEffect(10);
                }
            }
            else
            {
                urainItem.IsUp = false;
            }
            resItemList.Add(urainItem);
        }
        if (goldCount != 0) {
            ResCountItemEntry gold = new ResCountItemEntry();
            gold.ResType = 4;
            gold.ResCount = goldCount;
            if (goldCount > 0)
            {
                gold.IsUp = true;
            }
            else
            {
                gold.IsUp = false;
            }
            resItemList.Add(gold);
        }
        if (chipCount != 0) {
            ResCountItemEntry chip = new ResCountItemEntry();
            chip.ResType = 5;
            chip.ResCount = chipCount;
            if (chipCount > 0)
            {
                chip.IsUp = true;
            }
            else
            {
                chip.IsUp = false;
            }
            resItemList.Add(chip);
        }
        for (int i = firstNewIndex; i < resItemList.Count; i++)
        {
            resItemList[i].Parent = tempItemParent;
        }
        if (resItemList != null && resItemList.Count > 0) {
            canUpdate = true;
        }
        // Runs after the effects above, so they use the mode the caller set. Afterwards the mode
        // returns to 1 unless it is 3 or isQuest is set.
        if (getResState != 3 && isQuest == false)
        {
            getResState = 1;
        }
	}
    /// <summary>
    /// 记录上次点击的地块id
    /// </summary>
    public int LastLandId
    {
        get
        {
            return lastLandId;
        }
        set
        {
            lastLandId = value;
        }
    }
	/// <summary>
	/// 点击采集资源的特效
    /// </summary>
    /// <param name="clickPos">当前的点击坐标</param>
    /// <param name="resState">是否是点击当前采集</param>
    /// <param name="resType">采集的资源类型</param>
    /// <param name="landId">当前采集的资源</param>
    public void InitClickPos(Vector3 clickPos,int resState,int resType = 0, int landId = 0) {
        // Mode and position are always stored, but an effect starts only when landId differs from
        // the last one. Two clicks on land 5 start one effect, and the default landId 0 matches
        // the initial LastLandId, so it starts none.
        getResState = resState;
        targetPos = clickPos;
        if (landId != LastLandId)
        {
            LastLandId = landId;
            InitEffect(resType);
        }
    }
    /// <summary>
    /// 点击任务获得资源
    /// </summary>
    public void InitClickQuest(int resState) {
        // Setting isQuest keeps this mode through a following InitRes; QuestSuccess clears it when
        // the mode is 3.
        isQuest = true;
        getResState = resState;
    }
    /// <summary>
    /// 初始化特效
    /// </summary>
    void InitEffect(int buildType) {
        // Mode 1 maps types 12, 11 and 10 to the left, center and right points and ignores other
        // types. The other modes pass buildType through unchanged. A mode outside 1–4 starts
        // nothing.
        if (getResState == 1)
        {
            if (buildType == 12)
            {
                GetFreeControlItem().InitEffect(12, LeftPoint.transform.position, -1);
            }
            else if (buildType == 11)
            {
                GetFreeControlItem().InitEffect(11, CenterPoint.transform.position, -1);
            }
            else if (buildType == 10)
            {
                GetFreeControlItem().InitEffect(10, RightPoint.transform.position, -1);
            }
        }
        else if (getResState == 2)
        {//点击资源获得的
            // The clicked position is in the city camera's world space. It is projected to the
            // screen with z zeroed, then back through the UI camera, so the effect starts under
            // the click.
            Vector3 toScreenPos = CityMainBackgroupMgr.Instance.CityCamera.WorldToScreenPoint(targetPos);
            toScreenPos.z = 0;
            Vector3 toWorldPos = CityMainBackgroupMgr.Instance.UICamera.ScreenToWorldPoint(toScreenPos);
            GetFreeControlItem().InitEffect(buildType, toWorldPos, -1);
        }
        else if (getResState == 3)
        {//点击任务获得的
            // The third argument is -1 for modes 1 and 2, and the mode number for modes 3 and 4.
            GetFreeControlItem().InitEffect(buildType, QuestGetPoint.transform.position, 3);
        }
        else if (getResState == 4)
        {//点击采集资源
            GetFreeControlItem().InitEffect(buildType, targetPos, 4);
        }
    }
    //找到可以使用的item
    GetResEffectControl GetFreeControlItem()
    {
        // Reuses the first inactive effect. Otherwise it adds a new one at the origin of
        // effectParent and adds it to the pool.
        for (int i = 0; i < totalControl.Count; i++)
        {
            if (totalControl[i] != null && totalControl[i].gameObject != null && !(totalControl[i].gameObject.activeSelf))
            {
                totalControl[i].SetControlActive(true);
                return totalControl[i];
            }
        }
        GameObject item = NGUITools.AddChild(effectParent, controlPrefab);
        item.transform.localPosition = Vector3.zero;
        GetResEffectControl newItemView = item.GetComponent<GetResEffectControl>();
        totalControl.Add(newItemView);
        return newItemView;
    }
}
/// <summary>
/// Holder for one queued change: the type from 1 to 5, the signed amount, the direction and the
/// parent the label is shown under.
/// </summary>
public class ResCountItemEntry {
    int _type;
    public int ResType
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }
    long _count;
    public long ResCount
    {
        get
        {
            return _count;
        }
        set
        {
            _count = value;
        }
    }
    GameObject _parent;
    public GameObject Parent
    {
        get
        {
            return _parent;
        }
        set
        {
            _parent = value;
        }
    }
    bool _isUp;
    public bool IsUp
    {
        get
        {
            return _isUp;
        }
        set
        {
            _isUp = value;
        }
    }
}
