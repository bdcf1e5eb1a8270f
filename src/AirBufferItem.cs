/*
 * Shows one buff icon in an aircraft buff list. InitAirBufferItem maps the buff-data id to a buff
 * id, then to an icon, title and description. When the buff is inactive it darkens the icon and
 * builds a lock message instead. showName and showKuang color the label and frame by a state of 1,
 * 2 or 3. ClickIconDown and ClickIconUp open and close a tooltip built from the Title and Des that
 * init stored, so InitAirBufferItem must run before any click.
 */
using UnityEngine;

public class AirBufferItem : MonoBehaviour
{
    public UILabel buffName;
    public UISprite kuang;
    public GameObject LightKuang;
    /// <summary>
    /// When set, ClickIconDown uses its own tooltip offset and ignores IsQuality.
    /// </summary>
    [HideInInspector]
    public bool isInAC = false;
    private UISprite Icon;
    private int BufferId;
    private int BufferDataId;
    private string Des;
    private string Title;
    private bool IsQuality = false;

    public void InitAirBufferItem(int bufferDataId, bool Active = true, int unlockLevel = 0, bool isQulity = false, int CurrentLevel = 0)
    {
        Icon = gameObject.GetComponent<UISprite>();
        IsQuality = isQulity;
        BufferDataId = bufferDataId;
        BufferId = ExlField_BuffData.GetBuffIDById(BufferDataId);
        Icon.spriteName = ExlField_Buffers.GetBuffIcon(BufferId);
        Title = ExlField_BuffData.GetBuffDataNameById(BufferDataId);

        if (Active == true)
        {
            Icon.color = Color.white;
            Des = ExlField_BuffData.GetBuffDataDesById(BufferDataId);
        }
        else
        {
            Icon.color = Color.black;
            // The lock info and the extra text are joined first, then used as one format string
            // whose placeholder takes the unlock tier name; an unlockLevel outside 1–5 fills it
            // with an empty string.
            Des = string.Format(ExlField_Buffers.GetBuffLockInfo(BufferId) + "\n" + ExlDataMgr.GetText(3271), GetUnlockClass(unlockLevel));
        }
        // Highlights only the buff that unlocks next: with CurrentLevel 2, only an item with
        // unlockLevel 3 lights its frame.
        if (CurrentLevel == unlockLevel-1)
        {
            LightKuang.SetActive(true);
        }
        else
        {
            LightKuang.SetActive(false);
        }
    }

    public void showName(int state)
    {
        buffName.gameObject.SetActive(true);
        // A state other than 1–3 keeps the label's previous color but still shows and fills the
        // label and calls showKuang.
        switch (state)
        {
            case 1:
                buffName.color = new Color(1f, 0.32549f, 0.32549f);//FF5353
                break;
            case 2:
                buffName.color = new Color(0.60784f, 1f, 0.48627f);//9BFF7C
                break;
            case 3:
                buffName.color = new Color(0.55686f, 0.55686f, 0.55686f);//8E8E8E
                break;
        }
        buffName.text = ExlField_BuffData.GetBuffDataNameById(BufferDataId);
        showKuang(state);
    }
    public void showKuang(int state)
    {
        kuang.gameObject.SetActive(true);
        switch (state)
        {
            case 1:
                kuang.color = new Color(0.96471f, 0.11372f, 0);  //F61D00	
                break;
            case 2:
                kuang.color = new Color(0.37254f, 0.98431f, 0.03922f);//5FFB0A	
                break;
            // State 3 hides the frame rather than coloring it; any other unknown state shows the
            // frame with its last color.
            case 3:
                kuang.gameObject.SetActive(false);
                break;
        }
    }

    private string GetUnlockClass(int level)
    {
        switch (level)
        {
            case 1:
                return ExlDataMgr.GetText(3272);               
            case 2:
                return ExlDataMgr.GetText(3273);
            case 3:
                return ExlDataMgr.GetText(3274);
            case 4:
                return ExlDataMgr.GetText(3275);
            case 5:
                return ExlDataMgr.GetText(3276);
        }
        return string.Empty;
    }

    public void ClickIconDown()
    {

        // The isInAC placement is checked first and wins over the IsQuality choice; each of the
        // three tips opens at a fixed offset from this object.
        if (isInAC == true)
        {
            DesTipMgr.OnenTip(Title, Des, gameObject, new Vector3(-40f, 100f, 0), true);
            return;
        }
        if (IsQuality == true)
        {
            DesTipMgr.OnenTip(Title, Des, gameObject, new Vector3(-150f, 80f, 0), true);
        }
        else
        {
            DesTipMgr.OnenTip(Title, Des, gameObject, new Vector3(120f, 7f, 0), true);
        }

    }

    public void ClickIconUp()
    {
        DesTipMgr.CloseTip();
    }
}
