/*
 * Fills one alliance tower buff row from an AllianceBuff table row, loading the icon texture and
 * showing the translated name and boost description; a null row leaves every widget as it was.
 */
using net_pb;
using UnityEngine;

public class AllianceTowerList : MonoBehaviour
{
    public UITexture BufferIcon;
    public UILabel BufferName;
    public UILabel BufferDes1;
    public UILabel BufferDes2;
    public UILabel BufferDes3;

    private void Start()
    {

    }

    public void InitTowerBuff(ExlRow line)
    {
       
        if (line != null)
        {
            BufferIcon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_AllianceBuff.Res).ToString(), true, true, true);
            BufferName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceBuff.AllianceBuffName).ToString());
            BufferDes1.text= ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceBuff.BoostsDes).ToString());
        }
    }
}
