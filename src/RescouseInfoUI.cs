/// <summary>
/// Fills a resource info panel from the RescouseInfo table. InitRescouse finds the row for a
/// resource type and level, copies its three descriptions and passes its three material ids to
/// setIconAndName. setIconAndName looks each id up in the Material table for a translated name and
/// an icon texture.
/// </summary>
public class RescouseInfoUI : ComponentBase
{
    public UILabel DownInfo;

    public UITexture Icon1;
    public UITexture Icon2;
    public UITexture Icon3;

    public UILabel Name1;
    public UILabel Name2;
    public UILabel Name3;

    public UILabel Des1;
    public UILabel Des2;
    public UILabel Des3;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void InitRescouse(int type, int level, string downinfotext)
    {
        DownInfo.text = downinfotext;
        // Linear scan in which only the first row matching both type and level is used; with no
        // match every label except DownInfo keeps its old text.
        for (int i = 0; i < ExlDataMgr.RescouseInfo.GetRowCount(); i++)
        {
            ExlRow mrow = ExlDataMgr.RescouseInfo.GetRowByIndex(i);
            if (mrow != null && (int)mrow.GetRowField(ExlField_ResourceInfo.ResourceID) == type && (int)mrow.GetRowField(ExlField_ResourceInfo.ResourceLevel) == level)
            {
                Des1.text = mrow.GetRowField(ExlField_ResourceInfo.Describe_1).ToString();
                Des2.text = mrow.GetRowField(ExlField_ResourceInfo.Describe_2).ToString();
                Des3.text = mrow.GetRowField(ExlField_ResourceInfo.Describe_3).ToString();

                int id1 = (int)mrow.GetRowField(ExlField_ResourceInfo.MaterialID_1);
                int id2 = (int)mrow.GetRowField(ExlField_ResourceInfo.MaterialID_2);
                int id3 = (int)mrow.GetRowField(ExlField_ResourceInfo.MaterialID_3);
                setIconAndName(id1, Name1, Icon1);
                setIconAndName(id2, Name2, Icon2);
                setIconAndName(id3, Name3, Icon3);

                return;
            }
        }
    }

    private void setIconAndName(int id, UILabel Name, UITexture icon)
    {
        // The scan does not stop at a match, so if several rows share an id the last one wins; an
        // unknown id leaves the label and icon unchanged.
        for (int i = 0; i < ExlDataMgr.Material.GetRowCount(); i++)
        {
            ExlRow mrow = ExlDataMgr.Material.GetRowByIndex(i);
            if (mrow != null && (int)mrow.GetRowField(ExlField_Material.MaterialID) == id)
            {
                Name.text = ExlDataMgr.GetTranslation(mrow.GetRowField(ExlField_Material.Name).ToString());

                string res = mrow.GetRowField(ExlField_Material.Res).ToString();
                UnityEngine.Texture2D texture = GameAssetCache.LoadTexture(res, true, true, true);
                icon.mainTexture = texture;
            }
        }
    }
}
