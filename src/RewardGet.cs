/*
 * Shows a reward box with a countdown label and then the item that was received. Init starts the
 * countdown and plans the object's own destruction. ShowReward swaps the box for an effect plus an
 * ItemEffects item built from the first reward entry. GetReward ends the countdown and destroys
 * this object.
 */
using UnityEngine;

using net_pb;


public class RewardGet : MonoBehaviour
{
    public UILabel des ;
    public UITexture icon;
    public UITexture RewardBox;//宝箱
    public UILabel Num;
    public UILabel CollextLable;
    public GameObject Effect;//打开宝箱后的quan
    public GameObject Box;//宝箱物体
    private float CountDown;//倒计时时间
    private bool StartCountDown = false;
    private GameObject prefab;
    public GameObject Prents;

    public UILabel ItemName;


    private int Speed = 150;
    private PBRewardList _RewardInfo = null;
    private bool IsShowNum = false;  //是否开始更新倒计时
    /// <summary>
    /// While IsShowNum is set, the countdown uses real time, stops at zero and is shown as whole
    /// seconds, for example 12.7 shows as 12.
    /// </summary>
    void Update()
    {
        if (IsShowNum)
        {
            if (CountDown <= 0)
            {
                CountDown = 0;
            }
            else
            {
                CountDown -= RealTime.deltaTime;

            }
            Num.text = string.Format(ExlDataMgr.GetText(2249), ((int)CountDown).ToSmartTimeFormatString());
        }

    }

    void OnEnable()
    {
        if (Game.RewardMgr != null)
        {
            // Copies the countdown from RewardMgr on enable, and only when that manager exists.
            CountDown = Game.RewardMgr.CountDown;
        }
        
    }
    void OnDisable()
    {
        
    }

    /// <summary>
    /// Clears any earlier reward and shows the closed box; GetReward destroys the object 1.6
    /// seconds later.
    /// </summary>
    public void Init()
    {
        _RewardInfo = null;
        IsShowNum = true;
        Effect.SetActive(false);
        Box.SetActive(true);
        
       
        Invoke("GetReward",1.6f );
    }

    /// <summary>
    /// Returns at once if no reward list was set, so it does something only after ShowReward.
    /// </summary>
    public void TweenPositionOver()
    {
        if (_RewardInfo == null)
        {
            return;
        }
        prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffects");
        Effect.SetActive(true);
        Box.SetActive(false);
        Invoke("GetReward",2f);

        // Only the first entry is shown, so the list must have at least one element; arg1 is the
        // item id and arg2 fills the name template.
        PBReward _PBReward = _RewardInfo.reward[0];
        ItemEffects item = NGUITools.AddChild(Prents, prefab).GetComponent<ItemEffects>();

        ExlRow ServerItemCount = ExlDataMgr.Item.GetRowById((int)_PBReward.arg1);
        item.EffectsItemId = (int)_PBReward.arg1;
        item.SinlgeInit(2f, true, true);
		
		if (ServerItemCount != null)
        {
            item.BgSpName = GameAssetCache.GetQualityTipBg((int)ServerItemCount.GetRowField(ExlField_Item.ItemQuality));
            item.IconTxName = ServerItemCount.GetRowField(ExlField_Item.Res).ToString();
            ItemName.text = string.Format(ExlDataMgr.GetTranslation(ServerItemCount.GetRowField(ExlField_Item.ItemName).ToString()),_PBReward.arg2);
        }
        // Turning the item off and on makes Unity run its OnDisable and OnEnable again after the
        // fields above are set.
        item.gameObject.SetActive(false);
        item.gameObject.SetActive(true);
        
    }

    public void ShowReward(PBRewardList RewardInfo)
    {
        _RewardInfo = RewardInfo;
        TweenPositionOver();
        return;
    }
    /// <summary>
    /// Stops the countdown and destroys this whole object; it is reached both by Invoke and by
    /// direct calls.
    /// </summary>
    public void GetReward()
    {
        if (_RewardInfo != null)
        {
            _RewardInfo = null;
        }
        IsShowNum = false;
        Destroy(gameObject);
    }
}
