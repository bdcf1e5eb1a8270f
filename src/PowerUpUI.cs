/*
 * Builds a scrolling list with one power-up entry per PowerUp table row and handles their button
 * clicks. A click works only in the city scene: it leaves the world view or closes open windows. A
 * coroutine then waits until the view is out of the world before guiding to a building and
 * destroying this panel. Building the list registers the panel's close action with the Android
 * back button manager, and closing pops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpUI : ComponentBase
{
	public UIScrollView ScrollView;

	public UITable Table;

	private GameObject _ItemPrefab;

	private List<PowerUpItemUI> _ItemList;

	private void Start()
	{
		this.InitList();
	}

	private void Update()
	{
	}

	private void InitList()
	{
		int rowCount = ExlDataMgr.PowerUp.GetRowCount();
		ExlRow rowByIndex = null;
		for (int i = 0; i < rowCount; i++)
		{
			rowByIndex = ExlDataMgr.PowerUp.GetRowByIndex(i);
			if (rowByIndex != null)
			{
				PowerUpItemUI freeItem = this.GetFreeItem();
				freeItem.Init(rowByIndex);
				freeItem.GetComponent<UIDragScrollView>().scrollView = this.ScrollView;
			}
		}
		this.ScrollView.RepositionLate();
		this.Table.RepositionLate();
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(this, new Action(this.OnClickClose));
		}
	}

	/// <summary>
	/// Returns an inactive pooled item if one exists. Otherwise it instantiates the prefab under
	/// the table and adds it to the pool. The prefab is loaded once and cached, and each new item's
	/// button messages go to this panel.
	/// </summary>
	private PowerUpItemUI GetFreeItem()
	{
		if (this._ItemList != null)
		{
			for (int i = 0; i < this._ItemList.Count; i++)
			{
				if (!this._ItemList[i].gameObject.activeSelf)
				{
					return this._ItemList[i];
				}
			}
		}
		if (this._ItemPrefab == null)
		{
			this._ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpItemUI", false, true, true) as GameObject;
		}
		GameObject gameObject = NGUITools.AddChild(this.Table.gameObject, this._ItemPrefab);
		gameObject.GetComponent<UIButtonMessage>().target = base.gameObject;
		PowerUpItemUI component = gameObject.GetComponent<PowerUpItemUI>();
		if (this._ItemList == null)
		{
			this._ItemList = new List<PowerUpItemUI>();
		}
		this._ItemList.Add(component);
		return component;
	}

	public void OnClickClose()
	{
		base.gameObject.SetActive(false);
		// DestroyImmediate removes the panel within this call, before the back button entry is
		// popped.
		UnityEngine.Object.DestroyImmediate(base.gameObject);
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PopUI();
		}
	}

	public void clickTechnologyBtn()
	{
		if (!Singleton<Game>.Instance.IsCityScene)
		{
			return;
		}
		this.toCity();
		this.toCity();
		base.StartCoroutine(this.Guide(6));
	}

	public void clickShipBtn()
	{
		if (!Singleton<Game>.Instance.IsCityScene)
		{
			return;
		}
		this.toCity();
		this.toCity();
		// Uses the same queue order as PowerUI: the first empty queue among BBSHIP, CCSHIP and
		// DDSHIP picks 31, 32 or 33, with 31 as the fallback.
		if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BBSHIP).Count == 0)
		{
			base.StartCoroutine(this.Guide(31));
		}
		else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_CCSHIP).Count == 0)
		{
			base.StartCoroutine(this.Guide(32));
		}
		else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_DDSHIP).Count == 0)
		{
			base.StartCoroutine(this.Guide(33));
		}
		else
		{
			base.StartCoroutine(this.Guide(31));
		}
	}

	public void clickCarrierBtn()
	{
		if (!Singleton<Game>.Instance.IsCityScene)
		{
			return;
		}
		this.toCity();
		this.toCity();
		base.StartCoroutine(this.Guide(1));
	}

	public void clickPlaneBtn()
	{
		if (!Singleton<Game>.Instance.IsCityScene)
		{
			return;
		}
		this.toCity();
		this.toCity();
		base.StartCoroutine(this.Guide(9));
	}

	public void toCity()
	{
		// In the world view, MoveCloud starts the move away and Guide waits for isInWorld to turn
		// false. In the city, the windows and panels are simply closed.
		if (WorldUIMain.Instance.isInWorld)
		{
			WorldUIMain.Instance.MoveCloud();
		}
		else
		{
			WorldUIMain.Instance.CloseAllWindows();
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	/// <summary>
	/// Waits frame by frame until the view has left the world, then guides the player and closes
	/// the panel.
	/// </summary>
	private IEnumerator Guide(int id)
	{
		while (WorldUIMain.Instance.isInWorld)
		{
			yield return 0;
		}
		// The guide runs before the close, because OnClickClose destroys this object and so ends
		// the coroutine.
		this.findTarget(id);
		this.OnClickClose();
		yield return null;
	}

	private void findTarget(int bulidingID)
	{
		AjustQuest.Instance.CloseQuestFinger();
		AjustQuest.Instance.HideThisFinger(0f);
		AjustQuest.Instance.GotoBuilding(bulidingID);
	}
}
