/*
 * Opens the level-up reward window after a building upgrade. While the guide check holds and guide
 * 5 is not the active guide, the upgrade goes to the freshman guide instead.
 */
using UnityEngine;

public class LevelUpRewardMgr {

	
	public void OpenRewardPanel(int buildId,int buildLevel){

        if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 5)
        {
            Game.FreshmanGuideMgr.StrongHoldLevelUp(buildId, buildLevel);
            return;
        }
      
        Game.BaseUped = true;
		WorldUIMain.Instance.CloseAllUIPanel();
		ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CommonPrefab/LevelUpRewardUI",false);
		
		((LevelUpRewardUI)obj).InitLevelUpReward(buildId,buildLevel);
		Game.FreshmanGuideMgr.StrongHoldLevelUp(0, 0);
		obj = null;

	}


	
}
