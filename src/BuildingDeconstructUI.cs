/*
 * Fills the demolish panel for one building and sends the demolish request. Init reads the
 * upgrade-table row for the building's current level to show a boosted time, shows the owned count
 * of the removal item to choose between the use and get buttons, and shows that item's cost and
 * description. OnBuildingDestroy then sends C2SDestroy with the stored land id and closes all
 * panels.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 拆除建筑界面
/// 1.土地有建筑时，点击建造，可显示
/// </summary>
public class BuildingDeconstructUI : ComponentBase 
{
	#region 页面变量声明
	public UILabel TimeLab;                          //时间
	public UILabel GoldLab;                          //金币
	public UILabel OwnVal;                           //已有道具
	public UILabel ItemDes;                          //道具描述
	public GameObject GetBtn;                        //getBtn
	public GameObject UseBtn;                        //useBtn
	public UILabel GeneralDesotryBtnlabel;          //基地跳转至地图 拆除按钮
	#endregion
	
	#region 变量引用声明
	private S2CBuildingInfo info;                   //建筑信息
	#endregion


	#region 页面初始化
	public void Init(S2CBuildingInfo info)
	{
		this.info = info;
		ExlRow exlRow = ExlDataMgr.Building.GetRowById(info.type);//建筑类型
		string dataName = string.Empty;
		if (exlRow != null)
		{
			dataName = (string)exlRow.GetRowField(ExlField_Building.Upgrade);//建筑升级防制表Table名称
		}
		ExlData exlData = ExlDataMgr.GetDataByName(dataName);//取建筑升级防制表的表格
		ExlRow line = exlData.GetRowById(info.level);		  //当前等级

		int countTime = 0;
		if (line != null)
		{
			// A missing level row leaves countTime at 0, so the label shows zero time.
			countTime = (int)line.GetRowField(ExlField_UpgradeCommon.OriginalTime);    //升级或建造耗时
		}
		int buff = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(1);
		// The time is divided by one plus the boost total in parts of 10000; 3600 seconds with a
		// buff of 2000 gives 3600/1.2 = 3000. The cast truncates.
		int resultTime = (int)(countTime * 1f / (1 + buff / 10000f));
		TimeLab.text = DateTimeExtend.ToSmartTimeFormatString(resultTime);    //显示时间

		int cost = (int)ExlDataMgr.Item.GetField((int) ItemType.ELEMOVE, ExlField_Item.Cost);//清理道具消耗数量

		int ownpeopleNum = Game.ItemsMgr.ItemOwnCount((int) ItemType.ELEMOVE);
		OwnVal.text =ExlDataMgr.GetText((int)TextForMatConst.RES_COMMON_OWN) + ownpeopleNum.ToString();
		// An owned count of zero shows only the get button; any other count shows only the use
		// button.
		if (ownpeopleNum == 0)
		{
			UseBtn.SetActive(false);
			GetBtn.SetActive(true);
		}
		else
		{
			UseBtn.SetActive(true);
			GetBtn.SetActive(false);
		}
		if (GeneralDesotryBtnlabel != null)
		{
			GeneralDesotryBtnlabel.text = ExlDataMgr.GetText((int)TextForMatConst.COMMON_DESTROY);   //拆除
		}
		
		// The label shows the item's Cost field as stored, not a computed price.
		GoldLab.text = cost.ToString();   //金币
		ItemDes.text = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField((int)ItemType.ELEMOVE, ExlField_Item.ItemDescription).ToString()).ToString();  //使用道具描述
	}
	#endregion

	#region 按钮功能——使用金币拆除建筑
	private void OnBuildingDeconstruct()
	{
		C2SDestroy destroy = new C2SDestroy();   //实例化协议类
		destroy.land_id = info.id;               //土地ID
		destroy.opt_type = 0;                    //拆除类型——直接拆除
		GameSendMsg.SendC2SDestroy(destroy);     //调用拆除建筑接口
		WorldUIMain.Instance.CloseAllUIPanel();  //关闭当前页面
	}
	#endregion

	#region 按钮功能——使用道具拆除建筑
	public void OnBuildingDestroy()
	{
		C2SDestroy destroy = new C2SDestroy();
		// Depends on Init having stored info, whose id becomes the land id.
		destroy.land_id = info.id;
		destroy.opt_type = 1;
		GameSendMsg.SendC2SDestroy(destroy);
		WorldUIMain.Instance.CloseAllUIPanel();
	}
	#endregion
}
