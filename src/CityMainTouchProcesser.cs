/*
 * Routes presses and clicks on the city view to buildings by casting a ray from CityCamera through
 * the mouse position against EventLayer, then forwarding to UIButtonMessage, UIEventProcess or
 * CityBuildingText components on or near the hit object. Two hierarchy forms are handled: the hit
 * object's parent holds CityBuildingText and its grandparent CityBuildingMgr, or the parent holds
 * CityBuildingMgr and CityBuildingText sits below it. OnPress, Update and OnClick share flags. A
 * press on the first form for a type 10, 11 or 12 building locks UIDragMove, sets _IsPress so
 * Update repeats the press, and clears isCanClick so the next OnClick is swallowed. The following
 * OnPress undoes the lock.
 */
using UnityEngine;

public class CityMainTouchProcesser : MonoBehaviour
{
    /// <summary>
    /// Looked up by the object name "CityCamera" on first access and cached in _Camera, so an
    /// object with that name must be active in the scene the first time any handler runs.
    /// </summary>
    public Camera CityCamera
    {
        get
        {
            if( _Camera == null )
            {
                _Camera = GameObject.Find( "CityCamera" ).GetComponent<Camera>();
            }

            return _Camera;
        }
    }

    private Camera _Camera;

    public LayerMask EventLayer;

    private bool _IsPress = false;
    /// <summary>
    /// Frame counter for Update; with ray_num at 2 the raycast runs every second frame while
    /// _IsPress is set.
    /// </summary>
    private int ray_js;
    /// <summary>
    /// False only between a press that captured a building and the next press, which restores
    /// dragging.
    /// </summary>
    private bool isCanDrag = true;
    /// <summary>
    /// Cleared by OnPress when it has already acted on a building, so the click that follows the
    /// same touch is consumed once instead of triggering the state button again.
    /// </summary>
    private bool isCanClick = true;
    private int ray_num = 2;

    void OnPress() 
    {
		// Second press after a capture: isCanDrag becomes true, UIDragMove is re-enabled, _IsPress
		// flips back off so Update stops, and no raycast is made.
		if(isCanDrag == false){
			isCanDrag = !isCanDrag;
			GetComponent<UIDragMove>().enabled = isCanDrag;
            _IsPress = !_IsPress;
			return;
		}
		if((UIGuideMgr.gettype() == false)){
			AjustQuest.Instance.CloseQuestFinger();
		}
        Ray ray = CityCamera.ScreenPointToRay(Input.mousePosition);
        int layerMask = EventLayer.value;

        RaycastHit hit;
        // Rays reach 10000 units and hit only colliders on the EventLayer layers.
        if (Physics.Raycast(ray, out hit, 10000, layerMask) == true && hit.collider != null)
        {
            GameObject go = hit.collider.gameObject;
            if (go == null)
            { 
                return;
            }
            CityBuildingText cityBt = go.transform.parent.GetComponent<CityBuildingText>();
            CityBuildingMgr mgr = go.transform.parent.parent.GetComponent<CityBuildingMgr>();
			// First hierarchy form: the press is forwarded and dragging locked only when the
			// building's state button is visible.
			if(cityBt != null){
				if(mgr != null)
				if(mgr.Type == 10 || mgr.Type == 11 || mgr.Type == 12)
				{
					if (!cityBt.BuildingStateBtn.activeSelf)
					{
						return;
					}
					
					var PressDude = go.GetComponent<UIButtonMessage>();
                    if (PressDude != null)
                    {
                        PressDude.OnPress(true);
                    }
					// isCanDrag is always true here, since a false value returned earlier, so this
					// disables UIDragMove and turns _IsPress on for Update.
					isCanDrag = !isCanDrag;
					GetComponent<UIDragMove>().enabled = isCanDrag;
		            _IsPress = !_IsPress;
					isCanClick = false;
				}
			}else{
            	// Second hierarchy form: the state button fires on press and the next click is
            	// consumed, but dragging is not locked and _IsPress stays unchanged.
            	cityBt = go.transform.parent.GetComponentInChildren<CityBuildingText>();
            	mgr = go.transform.parent.GetComponent<CityBuildingMgr>();
	            if (mgr != null)
	            {
	                if (mgr.Type == 10 || mgr.Type == 11 || mgr.Type == 12) 
	                {
						if (!cityBt.BuildingStateBtn.activeSelf)
						{
							return;
						}
	                    cityBt.OnClickStateBtn();
						isCanClick = false;
	                }
	            }
			}
			 
        }
    }

    void Update()
    {
        if (!_IsPress)
        {
            return;
        }
        // With ray_num 2: first frame ray_js becomes 1 and returns; second frame it reaches 2,
        // resets to 0 and raycasts.
        ray_js++;
        if (ray_js < ray_num)
        {
            return;
        }
        ray_js = 0;

        Ray ray = CityCamera.ScreenPointToRay(Input.mousePosition);
        int layerMask = EventLayer.value;

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10000, layerMask) == true && hit.collider != null)
        {
            GameObject go = hit.collider.gameObject;
            if (go == null)
            { 
                return;
            }
            CityBuildingText cityBt = go.transform.parent.GetComponent<CityBuildingText>();
            CityBuildingMgr mgr = go.transform.parent.parent.GetComponent<CityBuildingMgr>();
            // Only the first hierarchy form is repeated here, and only as OnPress(true), without
            // checking the state button.
            if (cityBt != null && mgr != null)
            {
                if (mgr.Type == 10 || mgr.Type == 11 || mgr.Type == 12) 
                {
                    var PressDude = go.GetComponent<UIButtonMessage>();
                    if (PressDude != null)
                    {
                        PressDude.OnPress(true);
                    }
                }
            }
        }
    }

    void OnClick()
    {    
		if((UIGuideMgr.gettype() == false)){
			AjustQuest.Instance.CloseQuestFinger();
		}
        Ray ray = CityCamera.ScreenPointToRay(Input.mousePosition);
        int layerMask = EventLayer.value;

        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, 10000, layerMask) == true && hit.collider != null)
        {
            GameObject go = hit.collider.gameObject;
            if (go == null) 
            {
                return;
            }
            // The building manager is looked for on the parent first, then on the grandparent,
            // covering both hierarchy forms.
            CityBuildingMgr mgr = go.transform.parent.GetComponent<CityBuildingMgr>();
			CityBuildingText cityBt = go.transform.parent.GetComponent<CityBuildingText>();
			
			if(mgr == null){
				mgr = go.transform.parent.parent.GetComponent<CityBuildingMgr>();
			}
            if (mgr != null)
            {
                if (mgr.Type == 10 || mgr.Type == 11 || mgr.Type == 12) 
                {
					// This return ends the whole handler, so a consumed click also skips the
					// forwarding below; the flag is reset so the next click goes through.
					if(isCanClick == false){
						isCanClick = true;
						return;
					}
					CityBuildingText stateBt = go.transform.parent.GetComponentInChildren<CityBuildingText>();
	                if (stateBt.BuildingStateBtn.activeSelf)
	                {
	                    stateBt.OnClickStateBtn();
	                }
					
                }
            }
			// With CityBuildingText on the parent, the click goes to the hit object's
			// UIButtonMessage; otherwise it is forwarded only when the hit object carries
			// CityOutControl.
			if(cityBt != null){
				var PressDude = go.GetComponent<UIButtonMessage>();
                if (PressDude != null)
                { 
                    PressDude.OnClick();
                }	
			}else{
				var crol = go.transform.GetComponent<CityOutControl>();
				if(crol != null){
					var btn = go.GetComponent<UIButtonMessage>();
                    if (btn != null)
                    {
                        btn.OnClick();
                    }
				}
			}
			// Re-read from the parent only, so for the grandparent form the handler stops here.
			mgr = go.transform.parent.GetComponent<CityBuildingMgr>();
            if (mgr == null)
            {
                return;
            }
            // 如果不是当前开启的建筑则没办法点击
            if (!CityMainBackgroupMgr.Instance.JudgeOnclickBuilding(mgr.BuildingInfo.id))
            {
                return;
            }
            // 触发点击按钮事件
			var Press = go.GetComponent<UIButtonMessage>();
            if(Press != null)
            {
                Press.OnClick();
            }

            // 触发点击区域事件
            var PressUiEvent = go.GetComponent<UIEventProcess>();
            if(PressUiEvent != null)
            {
                PressUiEvent.OnClick();
            }
        }
    }
}
