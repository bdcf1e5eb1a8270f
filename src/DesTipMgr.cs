/*
 * Opens and closes a single shared tooltip instance. The first open call loads the prefab, caches
 * it in TipPrefab, and adds an instance under the given parent with the prefab's local transform;
 * later calls reuse that instance and only reparent it. Each open fills the tip, sets its local
 * position unless the requested position is Vector3.zero, and activates it. When an Android
 * back-button manager exists, each open also pushes the tip with the close method that matches the
 * layout. The close methods hide the tip and pop that entry only if the tip was active.
 */
using UnityEngine;

public class DesTipMgr{

    /// <summary>
    /// Holds the one tooltip instance that both open methods and both close methods use.
    /// </summary>
    static DesTipCtrl _DesTipCtrl;
    static GameObject TipPrefab;

	public static void OnenTip(string title, string des, GameObject parent, Vector3 localPos, bool haveTitle = true,bool commonColor = true)
    {
        GameObject tip = null;
        if (_DesTipCtrl == null)
        {
            if (TipPrefab == null)//当没有缓存Prefab时调加载预设
            {
                TipPrefab =GameAssetCache.LoadPrefab("Prefabs/DesTips/DesTitleTip", false, true, true) as GameObject;
            }

            tip = NGUITools.AddChild(parent, TipPrefab);
            tip.transform.localPosition = TipPrefab.transform.localPosition;
            tip.transform.localScale = TipPrefab.transform.localScale;
            tip.transform.localRotation = TipPrefab.transform.localRotation;
            _DesTipCtrl = tip.GetComponent<DesTipCtrl>();
        }
        else
        {
            tip = _DesTipCtrl.gameObject;
        }

        // The tip is put under the caller's parent here; after SetDesTip, its next positioning
        // pass moves it under PrentObj.
        _DesTipCtrl.transform.parent = parent.transform;
        _DesTipCtrl.SetDesTip(title, des,commonColor,haveTitle);

        // Vector3.zero means keep the current position, so this parameter cannot place a tip at
        // exactly zero.
        if (localPos != Vector3.zero)
        {
            _DesTipCtrl.transform.localPosition = localPos;
        }

        if (!_DesTipCtrl.IsActiveSelf)
        {
            _DesTipCtrl.SetActive(true);
        }

        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(tip.GetComponent<DesTipCtrl>(), CloseTip);
        }
    }

	public static void OpenKezhiTip(GameObject parent, Vector3 localPos)
	{
		GameObject tip = null;
		if (_DesTipCtrl == null)
		{
			if (TipPrefab == null)//当没有缓存Prefab时调加载预设
			{
				TipPrefab =GameAssetCache.LoadPrefab("Prefabs/DesTips/DesTitleTip", false, true, true) as GameObject;
			}
			
			tip = NGUITools.AddChild(parent, TipPrefab);
			tip.transform.localPosition = TipPrefab.transform.localPosition;
			tip.transform.localScale = TipPrefab.transform.localScale;
			tip.transform.localRotation = TipPrefab.transform.localRotation;
			_DesTipCtrl = tip.GetComponent<DesTipCtrl>();
		}
		else
		{
			tip = _DesTipCtrl.gameObject;
		}
		
		_DesTipCtrl.transform.parent = parent.transform;
		_DesTipCtrl.SetDesTip_kezhi();
		
		if (localPos != Vector3.zero)
		{
			_DesTipCtrl.transform.localPosition = localPos;
		}
		
		if (!_DesTipCtrl.IsActiveSelf)
		{
			_DesTipCtrl.SetActive(true);
		}
		
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(tip.GetComponent<DesTipCtrl>(), CloseTip_kezhi);
		}
	}


    public static void CloseTip_kezhi()
    {
        if (_DesTipCtrl != null)
        {
            if (_DesTipCtrl.IsActiveSelf)
            {
                _DesTipCtrl.SetActive(false);
				// Also hides the fixed panel shown by OpenKezhiTip.
				_DesTipCtrl.kezhiPanel.SetActive(false);

                if (Game.AndroidBackBtnMgr != null)
                {
                    Game.AndroidBackBtnMgr.PopUI();
                }
            }
        }
    }


	public static void CloseTip()
    {
        if (_DesTipCtrl != null)
        {
            if (_DesTipCtrl.IsActiveSelf)
            {
                _DesTipCtrl.SetActive(false);

                if (Game.AndroidBackBtnMgr != null)
                {
                    Game.AndroidBackBtnMgr.PopUI();
                }
            }
        }
    }
}
