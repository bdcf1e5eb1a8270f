/*
 * Builds modal message boxes from a prefab under a given parent, or under the camera that renders
 * the "MyUI" layer when no parent is given. Each instance method closes LittleLoading, adds the
 * prefab as a child, and fills its MessageBoxMgr with the text, callbacks and payloads. Most
 * overloads also register the box with the Android back-button manager, so the back key calls
 * OnClickCancel2. The last box built is kept in boxMgr, which is the box DisableMessageBox acts
 * on. WorldShow is static, uses a different prefab and leaves boxMgr alone.
 */
using UnityEngine;

public class MessageCase
{
	public delegate void OnCancel(object obj);

	public delegate void OnGoTo(object obj);

	public delegate void OnOK(object obj);

	/// <summary>
	/// Manager of the box built most recently by this instance; every Show or ShowSingleBtn call
	/// overwrites it, so DisableMessageBox only reaches the latest box.
	/// </summary>
	private MessageBoxMgr boxMgr;

	public GameObject ShowSingleBtn(string msg, GameObject parent, OnOK ok, object okData = null, GameObject cbgo = null, bool IsReconnet = false, bool isNotDestroy = false)
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		// Takes the prefab's local position with x set to 0, so the box is centred horizontally
		// and keeps the prefab's y and z.
		Vector3 localPosition = original.transform.localPosition;
		localPosition.x = 0f;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		// Clears the press callback on the box's back-event target, so pressing it runs no
		// handler.
		boxMgr.BackEventT.onPress = null;
		boxMgr.Message = msg;
		// CallbackGO is only replaced when a target is given; otherwise the prefab's own value
		// stays.
		if (cbgo != null)
		{
			boxMgr.CallbackGO = cbgo;
		}
		boxMgr.mOnOK = ok;
		boxMgr.mOKObj = okData;
		// Single-button layout: the cancel button is hidden and OK is moved to x = 0, the centre.
		boxMgr.m_CancelBtn.gameObject.SetActive(false);
		Vector3 localPosition2 = boxMgr.m_OkBtn.transform.localPosition;
		localPosition2.x = 0f;
		boxMgr.m_OkBtn.transform.localPosition = localPosition2;
		boxMgr.SetCallReConnet(IsReconnet, isNotDestroy);
		if (Game.AndroidBackBtnMgr != null)
		{
			// The Android back key routes to OnClickCancel2 on the box.
			Game.AndroidBackBtnMgr.PushUI(boxMgr, delegate
			{
				boxMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}

	/// <summary>
	/// Same single-button box as ShowSingleBtn, but it also stores a cancel callback. The cancel
	/// callback is given okData as its payload, because no separate cancel payload is taken.
	/// </summary>
	public GameObject ShowSingleBtnDisConnect(string msg, GameObject parent, OnOK ok, OnCancel cancel, object okData = null, GameObject cbgo = null, bool IsReconnet = false, bool isNotDestroy = false)
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		localPosition.x = 0f;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.Message = msg;
		if (cbgo != null)
		{
			boxMgr.CallbackGO = cbgo;
		}
		boxMgr.mOnOK = ok;
		boxMgr.mOKObj = okData;
		boxMgr.mOnCancel = cancel;
		boxMgr.mCancelObj = okData;
		boxMgr.m_CancelBtn.gameObject.SetActive(false);
		Vector3 localPosition2 = boxMgr.m_OkBtn.transform.localPosition;
		localPosition2.x = 0f;
		boxMgr.m_OkBtn.transform.localPosition = localPosition2;
		boxMgr.SetCallReConnet(IsReconnet, isNotDestroy);
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(boxMgr, delegate
			{
				boxMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}

	/// <summary>
	/// Convenience overload with no callback that returns nothing; the called overload also does
	/// the parent fallback.
	/// </summary>
	public void ShowSingleBtn(string msg, GameObject parent = null)
	{
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		ShowSingleBtn(msg, parent, null);
	}

	/// <summary>
	/// Two-button box. An empty OkBtnLabel keeps the prefab's OK text. A nonzero GoldCost swaps the
	/// OK button for the gold button and shows the cost as formatted by ToQianFenHaoString. Unlike
	/// the single-button overloads, x is not zeroed here.
	/// </summary>
	public GameObject Show(string msg, GameObject parent, OnOK ok, OnCancel cancel = null, object okData = null, object cancelData = null, string OkBtnLabel = "", int GoldCost = 0)
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.Message = msg;
		boxMgr.mOnOK = ok;
		boxMgr.mOKObj = okData;
		boxMgr.mOnCancel = cancel;
		boxMgr.mCancelObj = cancelData;
		if (OkBtnLabel != string.Empty)
		{
			boxMgr.m_OkBtn.GetComponentInChildren<UILabel>().text = OkBtnLabel;
		}
		if (GoldCost != 0)
		{
			boxMgr.m_GoldOKBtn.gameObject.SetActive(true);
			boxMgr.m_OkBtn.gameObject.SetActive(false);
			boxMgr.GoldLabel.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
		}
		// The back-button entry is keyed by the first ComponentBase found on the box or its
		// children, not by boxMgr.
		ComponentBase componentInChildren = gameObject.GetComponentInChildren<ComponentBase>();
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(componentInChildren, delegate
			{
				boxMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}

	/// <summary>
	/// Minimal box: only the message and CallbackGO are set. No OK or cancel callbacks are set, and
	/// no back-button entry is registered.
	/// </summary>
	public GameObject Show(string msg, GameObject parentGO, GameObject cbgo)
	{
		LittleLoading.Close();
		if (parentGO == null)
		{
			parentGO = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parentGO, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.CallbackGO = cbgo;
		boxMgr.Message = msg;
		return gameObject;
	}

	/// <summary>
	/// Shows a WorldMessageBoxUI prefab and forwards every argument to its ShowMessage. It neither
	/// closes LittleLoading nor touches boxMgr.
	/// </summary>
	public static void WorldShow(string name, string msg, string iconPath, GameObject parent, OnGoTo onGoto = null, OnCancel cancel = null, object goToData = null, object cancelData = null)
	{
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/WorldMessageBoxUI");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		WorldMessageBoxUI component = gameObject.GetComponent<WorldMessageBoxUI>();
		component.ShowMessage(name, msg, iconPath, onGoto, goToData, cancel, cancelData);
	}

	public void Show(string msg, GameObject parentGO)
	{
		// A null third argument fits both three-parameter Show overloads. C# prefers the overload
		// that needs no default arguments, so this calls Show(string, GameObject, GameObject) with
		// a null CallbackGO.
		Show(msg, parentGO, null);
	}

	public void DisableMessageBox()
	{
		// Before any box is built, boxMgr is null and this does nothing.
		if (boxMgr != null)
		{
			boxMgr.DisableMessageBox();
		}
	}
}
