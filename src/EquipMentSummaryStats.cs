/*
 * Fills one row of an equipment stat summary with an alternating background, the boost name, and
 * the boost value as a percentage, scaled by the blacksmith promotion rate plus the white-quality
 * level-limit bonus.
 */
using UnityEngine;

public class EquipMentSummaryStats : MonoBehaviour {


    public UILabel AttrbuteName;
    public UILabel AttrbuteNum;
    public UISprite AttrbuteBg;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 初始化属性列表
    /// </summary>
    public void InitRoleAttrbuteList(int boostsId, int boostsCount, int Index) {
        // int.Parse throws if the config value is not an integer.
        int rate = int.Parse(ExlField_GameConfig.GetArg2((int)net_pb.SpCopyType.SPT_BlacksmithPromotion).ToString());
        int QualityPromote =0;
        // Scans ids 0 through the row count inclusive; missing ids are skipped, and a later
        // white-quality row overwrites an earlier one.
        for (int i = 0; i <= ExlDataMgr.LevelLimit.GetRowCount(); i++) {
            ExlRow agreementRow = ExlDataMgr.LevelLimit.GetRowById(i);
            if (agreementRow != null && (int)agreementRow.GetRowField(ExlField_LevelLimit.Quality) == (int)net_pb.EnumQualityType.EQT_White) {
                QualityPromote = (int)agreementRow.GetRowField(ExlField_LevelLimit.QualityPromote);
            }

        }



   
        if (Index % 2 == 0) {
            AttrbuteBg.spriteName = "TY-biaogetiao02";
        } else {
            AttrbuteBg.spriteName = "TY-biaogetiao01";
        }




        AttrbuteName.text = ExlDataMgr.RoleBoosts.GetField(boostsId, "BoostsName").ToString();
        // For example, boostsCount 500, rate 9000 and QualityPromote 1000 give 500 * 10000 /
        // 1000000 = 5, shown as "5%".
        AttrbuteNum.text  = (boostsCount * (float)(1 * rate + QualityPromote)/1000000f).ToString()+"%";
    }
}
