/*
 * On click, reads StrategyId from the parent's small or regular title and opens the strategy
 * panel, unless one is already open under the same root or the id is -1.
 */
using UnityEngine;

public class HelpStrategy : MonoBehaviour {
	int helpId;
	void OnClick(){
		if(transform.parent.GetComponent<CommonUITitleSmall>() != null){
			helpId = transform.parent.GetComponent<CommonUITitleSmall>().StrategyId;
		}else{
			helpId = transform.parent.GetComponent<CommonUITitle>().StrategyId;
		}
		if(transform.root.GetComponentInChildren<StrategyUI>() == null && helpId!=-1)
			WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Strategy/StrategyPanel").GetComponent<StrategyUI>().Init(helpId,false); 
	}
}
