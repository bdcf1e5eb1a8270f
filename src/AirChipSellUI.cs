/*
 * Confirms selling either a chip or a whole plane. Init records the id and mode, and for chips
 * fills the title, sale value and description from the make-table row. AirChipSellClick then sends
 * the matching sell request and closes the window.
 */
using UnityEngine;
public class AirChipSellUI : ComponentBase
{
    public UILabel title;

    public UILabel num;

    public UILabel Des;



    private bool isPlane;

    private bool IsOnAC;

    private int ID;

    /// <summary>
    /// Chip sales send this count, which stays 1.
    /// </summary>
    int chipnum = 1;
    public void Init(int item_id, ExlRow row, bool isair = false,bool IsOnAC = false)
    {
       this.IsOnAC = IsOnAC;
        ID = item_id;
        isPlane = isair;

        if (isair == true)
        {

        }
        else
        {
         
                Des.text = ExlDataMgr.GetText(3242);
            
            num.text = "+" + row.GetRowField(ExlField_AirPlaneMake.Sell).ToString();
            title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlaneMake.ChipName).ToString());
        }
    }

    public void AirChipSellClick()
    {
        if (isPlane)
        {
            // A plane on AC is refused with an error box instead of a sell request, and the window
            // still closes.
            if (IsOnAC == true)
            {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(3278),false);
                CloseWindowBtn();
            }
            else
            {
                GameSendMsg.C2SSellPlane(ID);
                CloseWindowBtn();
            }
        }
        else
        {
            GameSendMsg.C2SSellChip(ID, chipnum);
            ClickCancle();
        }
    }

    public void ClickCancle()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void CloseWindowBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(1);
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
