/*
 * Shows one battle reward icon with its amount for a set time, then hides itself, working like the
 * non-battle item popup. The amount is chosen by reward type rather than reward id. On expiry, any
 * non-null parent receives UpdateItemList, whether it is active or not. SinlgeInit must run before
 * the object is enabled, because OnEnable schedules the timeout from endTime.
 */
using UnityEngine;

public class ItemEffectsForBattle : MonoBehaviour {
	
	public net_pb.PBReward ItemReward; //当前特效物品信息
	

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
        // A ShowNum of "-1" hides the text. Values with % are shown as written, and others are
        // translated as keys.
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
			// Reward types 1 to 4 show "+" with arg1 formatted by ToQianFenHaoString. Other types
			// show "x" followed by arg2.
			if(ItemReward.type >= 1 && ItemReward.type <= 4){
				MoreItemsNum.text = "+" + GameCoinUtil.ToQianFenHaoString(ItemReward.arg1);
			}else{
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
        // IsType selects the caller's time. Otherwise BtendTime from the inspector is used.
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
        // FinEndtTS is scheduled by name, so it must keep that name.
        Invoke("FinEndtTS", endTime);
		if(_isShowLoop){
			 tc = UITweener.Begin<TweenScale>(IconMain);
			 LoopInit();
		}
    }
	
	/// <summary>
	/// The tween's duration is set to endTime, so one pass lasts as long as the popup.
	/// </summary>
	void LoopInit(){
			tc.ResetToBeginning();
            tc.Play();
            tc.duration = endTime;
	}

    void FinEndtTS()
    {
        CancelInvoke();
        if (_prentObj != null)
        {
            _prentObj.SendMessage("UpdateItemList");
        }
        gameObject.SetActive(false);
    }
	
	void Disable(){
		this.gameObject.SetActive(false);
	}
}
