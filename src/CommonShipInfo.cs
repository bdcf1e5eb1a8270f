/*
 * Shows a one-off popup. InitWarShipInfo loads the popup prefab, adds it under the camera that
 * renders the MyUI layer, and sets its text and flag texture, centring the text when no flag is
 * given. ClickOther slides the popup to y -700 once, and TweenOver destroys it when that tween
 * ends.
 */
using UnityEngine;

public class CommonShipInfo : MonoBehaviour {
    /// <summary>
    /// Set on the first ClickOther, so later clicks do not restart the slide.
    /// </summary>
    bool Clickothered=false;
	// Use this for initialization
	void Start () {
	
	}
	
	public static void InitWarShipInfo(string des, Texture flagtype = null)
    {
        GameObject gm = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonShipInfo", false, true, true);
		GameObject myUI=NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        GameObject gm1 = NGUITools.AddChild(myUI, gm);
        gm1.GetComponentInChildren<UILabel>().text = des;
        // Takes the second UITexture in hierarchy order, so the prefab needs at least two of them.
        gm1.GetComponentsInChildren<UITexture>()[1].mainTexture = flagtype;
        if (flagtype == null)
        {
            gm1.GetComponentInChildren<UILabel>().pivot = UIWidget.Pivot.Center;
        }
    }
    public void ClickOther()
    {
        if (Clickothered == false)
        {
            Clickothered = true;
            TweenPosition TP = gameObject.GetComponent<TweenPosition>();
            TP.from = gameObject.transform.localPosition;
            TP.to = new Vector3(0, -700, 0);
            TP.callWhenFinished = "TweenOver";
            TP.eventReceiver = gameObject;
            TP.ResetToBeginning();
            TP.PlayForward();
        }

    }
    public void TweenOver()
    {
        GameObject.Destroy(gameObject);
    }
}
