/*
 * Fills a watch tower troop panel from a server carrier summary and a list of grid warships: a
 * carrier (CV) header and a row of sub-ship slots. How much of the carrier is shown depends on the
 * watch tower level passed to Init. Below 11 nothing is shown. From 11 the panel shows the name,
 * portrait and quality colours. From 15 it shows a level-tagged name and a health bar. Type 4
 * skips the carrier header entirely. Each warship is then handed to the WatchTowerSubShip
 * component on the slot matching its grid id. SetCVBgColor paints the header by quality, and the
 * static GetCvColor returns the header base colour for a quality.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class WatchTowerDetailTroop : MonoBehaviour {

    public UISprite CVBg;
    public UISprite CVToumingUp;
    public UISprite CVToumingDown;
    public UITexture CVHead;
    public UILabel CVName;
    public UILabel CVLv;
    public UILabel CVNames;
    public UISprite Icons;
    public UISlider CVHealthBar;
    /// <summary>
    /// Sub-ship slots, indexed by grid id minus 4; each slot is expected to carry a
    /// WatchTowerSubShip component, which Init fetches with GetComponent.
    /// </summary>
    public GameObject[] SubShip;
	// Use this for initialization
	void Start () {
   
	}
	/// <summary>
	/// 初始化侦查  
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
    /// <param name="cv">Cv.</param>
    /// <param name="troopList">Troop list.</param>
    public void Init(int type, int level, S2CAirCraftCarrierMini cv, List<S2CGridWarShip> troopList) {
        // Type 4 leaves every carrier header widget untouched; the sub-ship loop at the end still
        // runs for it.
        if (type != 4) {

            int cvid = cv.infoId;
            ExlRow cvrow = ExlDataMgr.CVData.GetRowById(cvid);
            // The BodyRes value is the texture name loaded into CVHead at both reveal levels.
            string cvicon = cvrow.GetRowField(ExlField_CVData.BodyRes).ToString();
            // Below level 11 the header widgets keep whatever state they already had.
            if (level >= 11) {
               
				int cvqualiy = ExlField_CVData.GetQuality(cv.infoId);
                if (CVName != null) {
                    CVName.gameObject.SetActive(true);
                    CVName.text = ExlField_CVData.GetName(cv.infoId);
                    CVName.color = Game.DockMgr.GetQualityColor( cvqualiy);
                }
                if (CVHead != null) {
                    CVHead.mainTexture = GameAssetCache.LoadTexture(cvicon,true,true,true);
                }
                SetCVBgColor(cvqualiy);
                
                // At levels 11 to 14 the quality icon gets its sprite but stays hidden, and the
                // health bar is hidden as well.
                if (Icons != null) {
                    Icons.gameObject.SetActive(false);
                    Icons.spriteName = Game.DockMgr.GetqualityIcon(cvqualiy);
                }
                if (CVHealthBar != null) {
                    CVHealthBar.gameObject.SetActive(false);
                }

              
                // From level 15 the name gets a space, text 2000051 and the carrier level
                // appended; for carrier level 7 that is name + " " + text + "7".
                if (level >= 15) {
                    if (CVName != null) {
                         cvqualiy = ExlField_CVData.GetQuality(cv.infoId);
                        if (!CVName.gameObject.activeSelf) {
                            CVName.gameObject.SetActive(true);
                        }
                        CVName.text = ExlField_CVData.GetName(cv.infoId) + " " + ExlDataMgr.GetText(2000051) + cv.level;
                        CVName.color = Game.DockMgr.GetQualityColor(cvqualiy);
                    }
                    if (CVHead != null) {
                        CVHead.mainTexture = GameAssetCache.LoadTexture(cvicon, true, true, true);
                    }
                    Icons.spriteName = Game.DockMgr.GetqualityIcon(cvqualiy);
                    int currenthp = cv.currentHp;
                    var maxhp = ExlField_CVData.GetHpRealValue(cv.infoId, cv.level);
                    if (CVHealthBar != null) {
                        CVHealthBar.gameObject.SetActive(true);
                        // The bar shows current health over the maximum computed for this carrier
                        // id and level; for example, 300 of 1200 gives 0.25.
                        CVHealthBar.value = ((float)currenthp) * 1f/ ((float)maxhp * 1f);
                    }
                    if (Icons != null) {
                        Icons.gameObject.SetActive(false);
                    }
                   
                    // At level 15 and above every sub-ship slot has its sprite activated before
                    // the troop list fills the slots.
                    for (int i = 0; i < SubShip.Length; i++) {
                        SubShip[i].GetComponent<WatchTowerSubShip>().SetSprActivity(true);
                    }
                }
            }
        }

        // Runs for every type and level. Grid ids start at 4, so gridId 4 fills SubShip[0] and
        // gridId 6 fills SubShip[2]. Each gridId must lie between 4 and 3 + SubShip.Length. The
        // level and type are forwarded with the warship.
        foreach (var item in troopList) {
           
            SubShip[item.gridId - 4].GetComponent<WatchTowerSubShip>().Init(item,level,type);
        }
    }
	/// <summary>
	/// 设置航母头部颜色.
	/// </summary>
	/// <param name="quality">航母品质.</param>
    private void SetCVBgColor(int quality) {
        // Qualities 2 to 5 each set the CVBg base colour, its CVSortSpColor pin and di colours,
        // and both overlay colours. Any other quality leaves all colours unchanged. The CVBg null
        // check also guards the CVSortSpColor calls, so CVBg must carry that component.
        if (quality == 2) {
            if (CVBg != null) {
                CVBg.color = new Color(44f/255f,77f/255f,32f/255f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color(109f/255f,246f/255f,60f/255f,255f/255f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color(99f / 255f, 219 / 255f, 52f / 255f, 255f / 255f));
            } if (CVToumingUp !=null){
                CVToumingUp.color = new Color(58f/255f,255f/255f,87f/255f);
            } if (CVToumingDown != null) {
                CVToumingDown.color = new Color(58 / 255f, 255f/255f, 87f/255f);
            }
        }
        if (quality == 3) {
            if (CVBg != null) {
                CVBg.color = new Color(38f/255f,68f/255f,96f/255f,255f/255f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color(105f/255f,200f/255f,246f/255f,255f/255f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color(15f / 255f, 146f/255f, 1f, 1f));
            }
            if (CVToumingUp != null) {
                CVToumingUp.color = new Color(96f/255f,222f/255f,1f,1f);
            }
            if (CVToumingDown != null) {
                CVToumingDown.color = new Color(96f/255f,222f/255f,1f,1f);
            }
        }
        if (quality == 4) {
            if (CVBg != null) {
                CVBg.color = new Color(95f/255f,53f/255f,94f/255f,1f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color(1f, 0.26666668f, 0.98039216f));
            }
            if (CVToumingUp != null) {
                CVToumingUp.color = new Color(1f, 0f, 237f/255f, 1f);
            }
            if (CVToumingDown != null) {
                CVToumingDown.color = new Color(1f, 0f, 237f/255f, 1f);
            }
        }
        if (quality == 5) {
            
            if (CVBg != null) {
                CVBg.color = new Color(144f/255f,51/255f, 0f, 1f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color(1f, 142f/255f,0f, 1f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color(214f / 255f, 66f / 255f, 0f, 1f));
            }
            if (CVToumingUp != null) {
                CVToumingUp.color = new Color(1f,181f/255f,49f/255f,1f);
            }
            if (CVToumingDown != null) {
                CVToumingDown.color = new Color(1f, 181f/255f,49f/255f,1f);
            }
        }
    }

    /// <summary>
    /// Static lookup of a header base colour by quality. Any value outside 2 to 5 returns white.
    /// For 2, 3 and 4 the result equals the CVBg colour that SetCVBgColor sets for the same
    /// quality.
    /// </summary>
    public static Color GetCvColor(int Cvquality) {

        Color color = Color.white;
        switch (Cvquality) {
            case 2: color = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                break;
            case 3: color = new Color(38 / 255F,68/255f,96/255f,255f/255f);
                break;
            case 4:color = new Color(95/255f,53/255f,94/255f);
                break;
            case 5: color = new Color(84f / 255f, 63f / 255f, 25f / 255f);
                break;

        }
        return color;
    }
}
