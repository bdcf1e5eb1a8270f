/*
 * One choice in a march-icon picker, backed by a row of the march-icon table. `Init` picks the
 * texture to show and works out whether this choice matches the march's current icon. `Start` then
 * pushes that result into the `UIToggle`. Clicking sends the chosen icon for the march to the
 * server and closes the enclosing `WorldResInfo` window.
 */
using UnityEngine;
using net_pb;

public class WorldMyMarchSelectItem : MonoBehaviour
{
    public UITexture image;
    public UISprite checkedSprite;
    private ExlRow row;
    private PBMarchInfo march;
    private bool isChecked;
    public void Init(ExlRow row, PBMarchInfo myMarch)
    {
        this.row = row;
        this.march = myMarch;
        if (row != null)
        {
            // Marches with an alliance tag show the alliance's symbol texture on rows flagged
            // `IfAlliance` = 1. All other cases show the row's own resource.
            if (!string.IsNullOrEmpty(myMarch.originAllianceTag))
            {
                if (!int.Parse(row.GetRowField(ExlField_MarchIcon.IfAlliance).ToString()).Equals(1))
                {
                    image.mainTexture = Resources.Load(row.GetRowField(ExlField_MarchIcon.Res).ToString()) as Texture;
                }
                else
                {
                    image.mainTexture = Resources.Load("Textures/AllianceIcon/" + Game.AlliancesMgr.AllianceInfo.symbol) as Texture;
                }
            }
            else
            {
                image.mainTexture = Resources.Load(row.GetRowField(ExlField_MarchIcon.Res).ToString()) as Texture;
            }
        }
        if (myMarch != null)
        {
            // Row icon id 2 counts as selected when the march has no icon set.
            if (int.Parse(row.GetRowField(ExlField_MarchIcon.IconID).ToString()) == 2)
            {
                if (myMarch.icon == string.Empty)
                {
                    isChecked = true;
                }
            }
            int rtlo = 0;
            // A numeric icon selects the row with the same icon id. A non-numeric icon is treated
            // as an alliance symbol and selects the rows flagged `IfAlliance`.
            if (int.TryParse(myMarch.icon, out rtlo))
            {
                if (int.Parse(row.GetRowField(ExlField_MarchIcon.IconID).ToString()).Equals(rtlo))
                {
                    isChecked = true;
                }
            }
            else
            {
                if (int.Parse(row.GetRowField(ExlField_MarchIcon.IfAlliance).ToString()).Equals(1))
                {
                    isChecked = true;
                }
            }
        }

    }
    void Start()
    {
        // Applied in `Start`, so `Init` must run before the object's first frame for the toggle to
        // reflect it.
        GetComponent<UIToggle>().value = isChecked;
    }
    public void OnClick()
    {
        int id = march.marchId;
        // Alliance rows send the alliance symbol as the icon. Other rows send their numeric icon
        // id as a string.
        GameSendMsg.C2SSETMARCHICON((id).ToString(),int.Parse(row.GetRowField(ExlField_MarchIcon.IfAlliance).ToString()).Equals(1)?Game.AlliancesMgr.AllianceInfo.symbol:row.GetRowField(ExlField_MarchIcon.IconID).ToString());

        // The `WorldResInfo` window is expected three transform levels above this item. If it is
        // not there, nothing is closed.
        WorldResInfo sui = this.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<WorldResInfo>();
        if (sui != null)
        {
            sui.CloseWorldResAndFalse();
        }


    }
}
