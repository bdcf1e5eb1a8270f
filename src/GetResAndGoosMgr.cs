/*
 * Shows reward pickups. A singleton filters reward lists, fills one reused popup per context under
 * the city UI anchor, and drives a single-item flyer. GetResEffectControl flies pooled resource
 * icons from a building to its top-bar counter, releasing them one at a time. When its move tween
 * ends, each GetResEffectItem hides itself and triggers the matching counter animation. Items are
 * pooled by active state, so a hidden item is free for reuse, and InitPos must run before
 * InitTween and BeginMove.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class GetResAndGoosMgr : Singleton<GetResAndGoosMgr>
{
	public ItemEffects SingObject;
	public ItemMores SingItemMore;
	public ItemMoresForBattle SingItemMoreForBattle;
	public List<ItemEffects> MoreItems;	
	public List<ItemEffectsForBattle> MoreItemsForBattle;

	private GameObject prefab;
	private GameObject parent;
	/// <summary>
	/// Replaced on each ItemUpDate call, so it holds only the last filtered batch.
	/// </summary>
	private List<PBReward> saveReward;

	private GameObject _ItemGropprents;
	private string _PrentPath;
	private ItemEffects _itemEffects;
	/// <summary>
	/// The parent anchor is found once by scene path and cached, and both popups attach under it.
	/// </summary>
	private GameObject _Bgprents;
	

	public void ItemUpDate(List<PBReward> pbRew){

		saveReward = new List<PBReward> ();
	
		for(int i=0;i<pbRew.Count;i++){

			// Only goods rewards pass, and no popup is shown when none remain.
			if( pbRew[i].type == (int)EGetType.EGT_ITEM_GOODS ){

				saveReward.Add(pbRew[i]);
			}
		}

		if(saveReward != null && saveReward.Count > 0){

			ItemUpDateList(saveReward);
		}

	}



	public void ItemUpDateForBattle(List<PBReward> pbRew){

		saveReward = new List<PBReward> ();
		
		for(int i=0;i<pbRew.Count;i++){

			int temp = pbRew[i].type;

			// Goods need a positive arg2. Types whose enum value lies from EGT_GOLD to EGT_COUPON
			// inclusive need a positive arg1, so the enum order decides which types count here.
			// Any other type is dropped.
			if( ( temp == (int)EGetType.EGT_ITEM_GOODS && pbRew[i].arg2 > 0 ) 
			   || ( temp >= (int)EGetType.EGT_GOLD && temp <= (int)EGetType.EGT_COUPON && pbRew[i].arg1 > 0) ){
				saveReward.Add(pbRew[i]);
			}
		}
		
		if(saveReward != null && saveReward.Count > 0){
			
			ItemUpDateListForBattle(saveReward);
		}
		
	}





	public void ShowItemEffect(Transform parents,Transform itemPos,int itemId,int itemCount = 1,GameObject pranetObj = null){
		

		if (prefab == null){
			
			prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffects",false,true,true);
		}
		
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
		
		if (row == null)
			return;



		// Only a single-count item is shown; any other itemCount does nothing after the row
		// lookup.
		if(itemCount == 1){

			if(SingObject == null){
				SingObject = NGUITools.AddChild(parents.gameObject, prefab).GetComponent<ItemEffects>();
			}

			if(SingObject != null){
				// The one flyer is created once, then moved under whichever parent the latest call
				// passes.
				SingObject.transform.parent = parents.transform;
			}
		
			// World position is copied, so the flyer starts on the item whatever its parent's
			// transform is.
			SingObject.gameObject.transform.position = itemPos.position;

			SingObject.EffectsItemId = itemId;
		    SingObject.SinlgeInit(0,false,true,pranetObj);
			SingObject.BgSpName = GameAssetCache.GetQualityTipBg((int)row.GetRowField(ExlField_Item.ItemQuality));
			SingObject.IconTxName = (row.GetRowField(ExlField_Item.Res)).ToString();
			// Toggling off and on reruns the OnDisable/OnEnable of its components, restarting the
			// effect with the new ID, background and icon.
			SingObject.gameObject.SetActive(false);
			SingObject.gameObject.SetActive(true);
		}

	}



	void ItemUpDateList(List<PBReward> ItemLists){

		GameObject prentPal = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Daojuhuode/DJ_huode",false,true,true);
		prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffects",false,true,true);

		if(ItemLists != null){
			
			
			//直接得到父节点防止找不到
			if (_Bgprents == null) {							
				
				_PrentPath = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";
				_Bgprents = GameObject.Find(_PrentPath);
			}

			// The popup is created once from the prefab under the anchor, centred and hidden; if
			// it already exists it is just hidden. Either way ItemInit runs while it is hidden,
			// before PrentGameObject is switched on.
			if(Singleton<GetResAndGoosMgr>.instance.SingItemMore == null && _Bgprents != null){
				Singleton<GetResAndGoosMgr>.instance.SingItemMore = NGUITools.AddChild(_Bgprents, prentPal).GetComponentInChildren<ItemMores>();

				Singleton<GetResAndGoosMgr>.instance.SingItemMore.gameObject.transform.localPosition = new Vector3(0,0,0);
				Singleton<GetResAndGoosMgr>.instance.SingItemMore.gameObject.SetActive(false);
			}else if(Singleton<GetResAndGoosMgr>.instance.SingItemMore != null){

				Singleton<GetResAndGoosMgr>.instance.SingItemMore.gameObject.SetActive(false);
			}

			// Without the anchor nothing is shown and these rewards are not displayed.
			if(_Bgprents != null && SingItemMore != null ){

				Singleton<GetResAndGoosMgr>.instance.SingItemMore.ItemInit(ItemLists,prefab);
				Singleton<GetResAndGoosMgr>.instance.SingItemMore.PrentGameObject.SetActive(true);
			}					
		}
	}


	void ItemUpDateListForBattle(List<PBReward> ItemLists){
		
		GameObject prentPal = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Daojuhuode/DJ_huode_battle",false,true,true);

		if(ItemLists != null){

			if (_Bgprents == null) {							
				
				_PrentPath = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";
				_Bgprents = GameObject.Find(_PrentPath);
				
			}
			
			// The battle popup needs the anchor; without it the call returns and the rewards are
			// not shown.
			if(_Bgprents == null)
				return;

			// The gameObject test also catches a popup whose object was destroyed, since a
			// destroyed Unity object compares equal to null. In that case a new popup is built.
			if(Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle == null || Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle.gameObject == null){

				Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle = NGUITools.AddChild(_Bgprents, prentPal).GetComponentInChildren<ItemMoresForBattle>();
				Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle.gameObject.transform.localPosition = new Vector3(0,0,0);
				Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle.gameObject.SetActive(false);
			}else{
				Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle.gameObject.SetActive(false);
			}
			
			if(_Bgprents != null && SingItemMoreForBattle != null ){
				
				Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle.ItemInit(ItemLists);
				Singleton<GetResAndGoosMgr>.instance.SingItemMoreForBattle.PrentGameObject.SetActive(true);
			}
			
		}
	}

}






public class GetResEffectControl:MonoBehaviour
{
	public float tpDuration = 1.0f;
	public float tsDuration = 1.0f;
	public float toScale = 0.8f;
	/// <summary>
	/// Seconds of real time between the start of one queued item and the next.
	/// </summary>
	public float EffectDealyTime = 1.5f;

	public GameObject UraniumEffectAnchor;
	public GameObject OilEffectAnchor;
	public GameObject ElectEffectAnchor;

	private float nextEffectShowTime = 0;

	private GameObject effectItemprefab;

	/// <summary>
	/// Queue of items waiting for BeginMove; Update drains it from the front.
	/// </summary>
	List<GetResEffectItem> resEffectItemList = new List<GetResEffectItem>();
	List<GetResEffectItem> totalEffect = new List<GetResEffectItem>();//对象池

	/// <summary>
	/// Kept off while InitEffect fills the queue, so Update does not release items mid-setup.
	/// </summary>
	private bool canEffect = false;
	void Start ()
	{

	}

	void Update ()
	{


		//下面的代码在构造资源特效
		if(canEffect && Time.realtimeSinceStartup > nextEffectShowTime){
			// Using realtime keeps the pacing independent of Time.timeScale. The timer restarts
			// before the empty check, so the first item of a new batch can wait up to one delay
			// after the last batch ended.
			nextEffectShowTime = Time.realtimeSinceStartup + EffectDealyTime;
		
			if(resEffectItemList == null || resEffectItemList.Count <= 0)
				return;
			if(resEffectItemList[0] != null)
			{
				resEffectItemList[0].BeginMove();
			}
			resEffectItemList.RemoveAt(0);

		}
	}
	
	//出特效
	public void InitEffect(int buildType,Vector3 fromPos,int getResState = -1)
	{

		canEffect = false;

		if (effectItemprefab == null) {
			effectItemprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GetResourceEffect/GetResEffectItem", false, true, true);
		}
		GetResEffectStruct item = new GetResEffectStruct();
		// Other building types leave ToPos at zero.
		if (buildType == (int)EBuildType.EBT_URANIUM_FACTORY) {
			item.ToPos = UraniumEffectAnchor.transform.localPosition;
		}else if( buildType == (int)EBuildType.EBT_OIL_FACTORY){
			item.ToPos = OilEffectAnchor.transform.localPosition;
		}else if( buildType == (int)EBuildType.EBT_POWER_STATION){
			item.ToPos = ElectEffectAnchor.transform.localPosition;
		}
		item.TPDuration = tpDuration;
		item.FromScale = new Vector3(1,1,1);
		item.ToScale = new Vector3(toScale,toScale,toScale);
		item.TSDuration = tsDuration;

		// Example: a distance of 90 is under 65*1.5 = 97.5, so 7 items fly. At 200, a GOLD_3 or
		// GOLD_4 state is needed to get 7; otherwise 4 fly.
		float distance = FMath.GetDis2DXY (fromPos, item.ToPos);

		GameDebug.Log ("distance= ====" + distance + ",, screen heigh ==="+ Screen.height,"MyDebug=");

		int num = 0;
      
		//距离比较短时，显示7个
		if(distance < 65f*1.5f)
		{
			num = 7;
		}
		//当资源太满时，显示7个
		else if (getResState == (int)EBillboardAwards.EBA_GOLD_3 || getResState == (int)EBillboardAwards.EBA_GOLD_4) {

			num = 7;
		}
		else{

			num = 4;
		}

		for (int i = 0; i < num; i++) {
			// Each item is placed at fromPos and shown with its tweens set but disabled. It starts
			// moving only when Update calls BeginMove.
			GetResEffectItem it = GetFreeEffectItem();
			it.InitPos(buildType,fromPos);
			it.InitTween(item);

			resEffectItemList.Add(it);
		}


		if (resEffectItemList != null && resEffectItemList.Count > 0) {
			canEffect = true;
		}

		AudioClip atkSound = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/Huodeiziyuandonghua", false, true, true);
		
		if(atkSound != null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(atkSound);
		}	

		// The whole control is hidden 10 s later. With 7 items spaced 1.5 s apart, the last one
		// starts about 9 s after the first.
		Invoke("SetUnactive",10.0f);

	}

	private GetResEffectItem GetFreeEffectItem()
	{
		// The first hidden pooled item is reactivated and returned, and null entries left by
		// destroyed items are skipped. If none is free, a new item is made under this object and
		// added to the pool.
		for (int i = 0; i < totalEffect.Count; i++) {
			if (totalEffect[i] != null && totalEffect[i].gameObject != null
			    && !totalEffect[i].gameObject.activeSelf) {
				totalEffect[i].SetEffectActive(true);
				return totalEffect[i];
			}
		}

		GameObject go = NGUITools.AddChild(this.gameObject, effectItemprefab);
		GetResEffectItem geft = go.GetComponent<GetResEffectItem>();
		totalEffect.Add(geft);
		return geft;
	}

	//设置是否激活，避免子控件监听的enable/disable事件没回调触发
	public void SetControlActive(bool active){
		if(this.gameObject.activeSelf != active){
			this.gameObject.SetActive(active);
		}
	}

	private void SetUnactive()
	{
		if (this.gameObject.activeSelf) {
			this.gameObject.SetActive(false);
		}
	}

}

public class GetResEffectStruct
{
	/// <summary>
	/// Tween settings that InitEffect builds once per call and hands to every item of the batch.
	/// </summary>
	public Vector3 FromPos = Vector3.zero;
	public Vector3 ToPos = Vector3.zero;
	public Vector3 FromScale = Vector3.zero;
	public Vector3 ToScale =Vector3.zero;

	public float TPDuration = 0;
	public float TSDuration = 0;
}

public class GetResEffectItem:MonoBehaviour{

	/// <summary>
	/// 动画组件对象
	/// </summary>

	public TweenPosition TP;
	public TweenScale TS;
	public UISpriteAnimation spriteAnim;
	private Vector3 fromPos = Vector3.zero;
	private Vector3 toPos =  Vector3.zero;
	/// <summary>
	/// Remembered so SetEffectActiveFalse knows which counter animation to play.
	/// </summary>
	private int curBuildType = -1;//当前建筑类型


	void Start ()
	{
	}

	public void InitPos(int buildType,Vector3 fromPos)
	{
		CancelInvoke("FinishClose");
		curBuildType = buildType;

		if (buildType == (int)EBuildType.EBT_URANIUM_FACTORY) {
			// The building type picks the sprite animation's frame prefix; other types keep the
			// previous prefix.
			spriteAnim.namePrefix = "you_00";
		} else if (buildType == (int)EBuildType.EBT_OIL_FACTORY) {
			spriteAnim.namePrefix = "shiyou_00";
		} else if (buildType == (int)EBuildType.EBT_POWER_STATION) {
			spriteAnim.namePrefix = "dianli_00";
		}
		gameObject.SetActive(false);
		TP.enabled = false;
		TS.enabled = false;

		// World position is set here, and InitTween reads it back as localPosition for the tween
		// start.
		gameObject.transform.position = fromPos;
	}

	public void InitTween(GetResEffectStruct item)
	{
		gameObject.SetActive(true);
		TP.from = gameObject.transform.localPosition;
		TP.to = item.ToPos;
		TP.duration = item.TPDuration;

		// SetOnFinished replaces earlier handlers, so a reused item does not stack callbacks.
		TP.SetOnFinished(new EventDelegate (SetEffectActiveFalse));
		TS.from = item.FromScale;
		TS.to = item.ToScale;
		TS.duration = item.TSDuration;

	}

	/// <summary>
	/// 动画开始
	/// </summary>	
	public void BeginMove(){

		TP.enabled = true;
		TS.enabled = true;

		// Resetting makes a reused item start from its from values rather than where its last run
		// ended.
		TP.ResetToBeginning();
		TP.PlayForward();
		TS.ResetToBeginning();
		TS.PlayForward();
	}

	void SetEffectActiveFalse()
	{
		if(gameObject.activeSelf){

			gameObject.SetActive(false);
		}

		if (curBuildType == (int)EBuildType.EBT_URANIUM_FACTORY) {
			if(WorldTopCity.Instance!=null)
			{
				WorldTopCity.Instance.PlayGetUraniumAnim();
			}

			if(WorldTop.Instance!=null)
			{
				WorldTop.Instance.PlayGetUraniumAnim();
			}
		}else if( curBuildType == (int)EBuildType.EBT_OIL_FACTORY){
			if(WorldTopCity.Instance!=null)
			{
				WorldTopCity.Instance.PlayGetOilAnim();
			}
			
			if(WorldTop.Instance!=null)
			{
				WorldTop.Instance.PlayGetOilAnim();
			}
		}else if( curBuildType == (int)EBuildType.EBT_POWER_STATION){
			if(WorldTopCity.Instance!=null)
			{
				WorldTopCity.Instance.PlayGetElectricAnim();
			}
			
			if(WorldTop.Instance!=null)
			{
				WorldTop.Instance.PlayGetElectricAnim();
			}
		}


		// Invoke still fires on the hidden item; InitPos cancels it when the pool reuses the item
		// first.
		Invoke("FinishClose",4.0f);

	}

	void FinishClose()
	{
		// An item that is active when this runs is destroyed, which leaves a null in the pool; a
		// hidden one stays for reuse. Either way its sprite name is reset.
		if (gameObject.activeSelf) {
			Destroy (this.gameObject);
		}
		
		
		spriteAnim.gameObject.GetComponent<UISprite> ().spriteName = "a0";
	}


	public void SetEffectActive(bool isActive)
	{
		if(this.gameObject.activeSelf != isActive){
			this.gameObject.SetActive(isActive);
		}
	}


}
