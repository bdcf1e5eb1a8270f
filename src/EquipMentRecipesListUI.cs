//*************************************************************************
//	创建日期:	2017-4-27
//	文件名称:	EquipMenRecipesListUI.cs
//	说    明:	装备Item按钮
//
//*************************************************************************
using UnityEngine;

/// <summary>
/// One entry in the equipment-kind list: it shows a kind's name and icon, and on click opens the
/// making panel filtered to that kind.
/// </summary>
public class EquipMentRecipesListUI : MonoBehaviour {

    public UILabel nameLabel;
    public UITexture Icon;

    /// <summary>
    /// Equipment id from Init; GetEquipMentName looks it up in the making table when the item is
    /// clicked.
    /// </summary>
    public int  Index;


	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// The label comes from the equipment table's EquipTypeName, while the click filter uses the
  /// making table's field of the same name.
  /// </summary>
  public  void Init(ExlRow EquipMentRowsData ,int i)
    {

      nameLabel.text = EquipMentRowsData.GetRowField(ExlField_EquipMent.EquipTypeName).ToString();
      Index           = i;
      ShowIcon(i);
    }


    /// <summary>
    /// Five ids map to fixed icon paths; any other id leaves file as string.Empty.
    /// </summary>
    void ShowIcon(int i) {

        string file = string.Empty;
        switch (i) {
            case (int)net_pb.EquipInfoId.IEI_Weapond:
                file = "Textures/CommonIcons/TJP-WQ";
                break;

            case (int)net_pb.EquipInfoId.IEI_Armor:
                file = "Textures/CommonIcons/TJP-YF";
                break;

            case (int)net_pb.EquipInfoId.IEI_Helmet:
                file = "Textures/CommonIcons/TJP-TK";
                break;

            case (int)net_pb.EquipInfoId.IEI_Boots:
                file = "Textures/CommonIcons/TJP-XZ";
                break;

            case (int)net_pb.EquipInfoId.IEI_Shield:
                file = "Textures/CommonIcons/TJP-SP";
                break;

        }

        Icon.mainTexture = GameAssetCache.LoadTexture(file);

  
    }
    /// <summary>
    /// Called by NGUI when this item is clicked.
    /// </summary>
    private void OnClick() {

        EquipmentCombinItemUI();
    }
    public void EquipmentCombinItemUI() {

       // If the panel fails to open, nothing further happens. The returned base is cast, so the
       // prefab must carry an EquipMentMakingUI.
       ComponentBase panel= WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/EquipMentUI/EquipMentMakingUI",0);
        if (panel == null) {
            return;
        }

        EquipMentMakingUI equipmentMakingUI = (EquipMentMakingUI)panel;
        equipmentMakingUI.InitEquipMentMaking(GetEquipMentName(Index));
        

    }

    /// <summary>
    /// Returns string.Empty when the making table has no row for Index, and null for an id outside
    /// the five cases. Otherwise it returns the row's EquipTypeName, which EquipMentMakingUI
    /// compares against each making row.
    /// </summary>
    string GetEquipMentName(int Index) {
        string  EquipMentName = null;

        ExlRow agreementRow = ExlDataMgr.EquipmentMake.GetRowById(Index);

        if (agreementRow == null) {
            return string.Empty;
        }



        switch (Index) {
            case (int)net_pb.EquipInfoId.IEI_Weapond:
                EquipMentName = agreementRow.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case (int)net_pb.EquipInfoId.IEI_Armor:
                EquipMentName = agreementRow.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case (int)net_pb.EquipInfoId.IEI_Helmet:
                EquipMentName = agreementRow.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case (int)net_pb.EquipInfoId.IEI_Boots:
                EquipMentName = agreementRow.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
            case (int)net_pb.EquipInfoId.IEI_Shield:
                EquipMentName = agreementRow.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString();
                break;
        }
        return EquipMentName;
    }
}
