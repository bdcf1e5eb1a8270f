/*
 * Shows one fleet entry. Init stores the formation message and sets Desc to a localized text
 * chosen by its state. ItemDeploy opens the formation window with that stored formation, so Init
 * must run before it, while GOTOPoint only calls World.Instance.GotoMyPosition.
 */
using UnityEngine;

public class MarchFreeQueueTimeList : MonoBehaviour {

    private net_pb.S2CWarShipFormation WarShipFormation;
    public UILabel Desc;
	
    public void Init(net_pb.S2CWarShipFormation WarShipFormation)
    {

        this.WarShipFormation = WarShipFormation;
        ShowDescLab(WarShipFormation.state);      
    }

    /// <summary>
    /// 根据舰队状态设置显示状态
    /// </summary>
    /// <param name="state">State.</param>
    private void ShowDescLab(int state)
    {
        // States 0 to 3 each map to one text id, and any other state leaves Desc unchanged.
        switch (state)
        {
            case 0:
                Desc.text = ExlDataMgr.GetText(6047);
                //出征中

                AddAutoTextText(Desc, 6047);
                
                break;
            case 1:
                Desc.text = ExlDataMgr.GetText(6048);
                //返回中
                AddAutoTextText(Desc, 6048);
                break;
            case 2:
                Desc.text = ExlDataMgr.GetText(6049);
                //驻扎中
                AddAutoTextText(Desc, 6049);
                break;
            case 3:
                Desc.text = ExlDataMgr.GetText(6050);
                //修理中
                AddAutoTextText(Desc, 6050);
                break;
        }
    }

    private void AddAutoTextText(UILabel label, int id)
    {
        // An existing AutoText on the label is reused, so repeated calls only replace its index
        // instead of stacking components.
        AutoText Text = label.GetComponent<AutoText>();

        if (Text == null)
        {
            Text=label.gameObject.AddComponent<AutoText>();
        }
        Text.index = id;
    }

    public void GOTOPoint()
    {
        World.Instance.GotoMyPosition();
    }

    public void ItemDeploy()
    {


        ComponentBase systemBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");

        // The returned window is cast directly, so a window of another type would throw
        // InvalidCastException. The formation's own id is passed alongside it with false.
        DockFormationInfo DockFormationInfo = (DockFormationInfo)systemBase;
        DockFormationInfo.InitFormationInfo(WarShipFormation, WarShipFormation.formationId, false);

    }
}
