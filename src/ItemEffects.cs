/*
 * Shows one reward icon with its amount for a set time, then hides itself. The caller fills the
 * public fields and calls SinlgeInit before the object becomes active, because OnEnable reads
 * endTime to schedule FinEndtTS. In loop mode the icon plays a scale tween lasting the whole
 * duration and the amount label stays hidden. On expiry the parent, if active, receives
 * UpdateItemList.
 */
using UnityEngine;

public class ItemEffects : MonoBehaviour {
	
	public net_pb.PBReward ItemReward; //当前特效物品信息
	
	/// <summary>
	/// The reward ids that are shown as added amounts rather than counts.
	/// </summary>
	const string GoldStr = "10001";
	const string EnergyStr = "10003";
	const string OilStr = "10004";
	const string UraniumStr = "10002";

    public int EffectsItemId; //当前特效物品ID
    public UILabel numLabel;//文字信息
    public UILabel MoreItemsNum;//资源信息
    public UISprite BgSp;
    public UITexture IconTx;
    public GameObject IconMain;
    public string BgSpName;//背景图
    public string IconTxName;//小图.
    public GameObject EffectObj;

    public GameObject _prentObj; //父类

    TweenScale tc;
    [SerializeField]
    public float BtendTime;//持续时间
    float endTime; //当前特效持续时间
    public bool IsType; //动态时间，还是固定时间，false 表示固定时间，true，使用上级发过来的的时间
	bool _isShowLoop;  //背景特效图是否 循环播放
	
    void OnEnable()
    {
        BgSp.spriteName = BgSpName;
        IconTx.mainTexture = GameAssetCache.LoadTexture(IconTxName,true,true,true);
        ItemInt();
    }

    void InitItemInfo()
    {
        if (numLabel.gameObject.activeSelf)
        {
            numLabel.gameObject.SetActive(false);
        }
        // A ShowNum of "-1" means no text. A value containing % is shown as written, and any other
        // value is looked up as a translation key.
        if (EffectsItemId > 0)
        {
            ExlRow tmp_ExlRow = ExlDataMgr.Item.GetRowById(EffectsItemId);
			if(tmp_ExlRow != null)
			{
				string showNumStr = tmp_ExlRow.GetRowField(ExlField_Item.ShowNum).ToString(); //是否取 表数据
	            if (showNumStr != "-1")
	            {
	                if (!showNumStr.Contains("%"))
	                {
	                    showNumStr = ExlDataMgr.GetTranslation(showNumStr);
	                }
	                if (!numLabel.gameObject.activeSelf)
	                {
	                    numLabel.gameObject.SetActive(true);
	                }
	                numLabel.text = showNumStr;
	            }
			}
        }
		
		if(_isShowLoop){
			 if(MoreItemsNum.gameObject.activeSelf)
            {
                MoreItemsNum.gameObject.SetActive(false);
            }
		}else{
			//
	        if (MoreItemsNum.gameObject.activeSelf == false)
	        {
	            MoreItemsNum.gameObject.SetActive(true);
	        }
	        // When arg1 matches one of the four constants, the label shows "+" with arg2 formatted
	        // by ToQianFenHaoString. Any other reward shows "x" followed by arg2.
	        if (ItemReward.arg1.ToString() == GoldStr || ItemReward.arg1.ToString() == UraniumStr || ItemReward.arg1.ToString() == OilStr || ItemReward.arg1.ToString() == EnergyStr)
	        {
	            MoreItemsNum.text = "+" + GameCoinUtil.ToQianFenHaoString(ItemReward.arg2);
	        }
	        else
	        {
	            MoreItemsNum.text = "x" + ItemReward.arg2.ToString();
	        }
		}
		
    }
	//显示
    public void SinlgeInit(float times = 0, bool type = false, bool isShowLoop = false ,GameObject prentObj = null)
    {
        IsType = type;
		_prentObj = prentObj;
        _isShowLoop = isShowLoop;
        // With IsType set, the caller's time is used. Otherwise the inspector value BtendTime
        // applies.
        if (IsType == true)
        {
            endTime = times;
        }
        else
        {
            endTime = BtendTime;
        }
        InitItemInfo();
    }

    void ItemInt()
    {
        // FinEndtTS is invoked by name, so renaming it silently breaks the timeout.
        Invoke("FinEndtTS", endTime);
		if(_isShowLoop){
			 tc = UITweener.Begin<TweenScale>(IconMain);
			 LoopInit();
		}
    }
	
	void LoopInit(){
			tc.ResetToBeginning();
            tc.Play();
            tc.duration = endTime;
	}

    void FinEndtTS()
    {
        // Cancels any pending invoke before notifying the parent, which happens only while the
        // parent is active.
        CancelInvoke();
        if (_prentObj != null && _prentObj.activeSelf)
        {
            _prentObj.SendMessage("UpdateItemList");
        }
        gameObject.SetActive(false);
    }
	
	void Disable(){
		this.gameObject.SetActive(false);
	}
	
	void OnDestroy(){
		// Clears SingObject on GetResAndGoosMgr when this popup is destroyed.
		Singleton<GetResAndGoosMgr>.Instance.SingObject = null;
	}
}
