/*
 * Shows one reward entry: an icon, a name, a count label, and position and scale tweens. The two
 * Init methods fill the widgets from ExlField_Item lookups; the battle variant also colors the
 * count for three specific item IDs. PlayTween slides an entry in with a delay based on its
 * position.
 */
using UnityEngine;


public class ItemChestList : MonoBehaviour
{
    public UITexture ItemIcon;
    public UILabel ItemName;
    public UILabel ItemCount;
    public TweenPosition Tp;

    public TweenScale TS;
	/// <summary>
	/// Count color for positive values: RGB 155/255, 1, 124/255.
	/// </summary>
	Color GreenColor = new Color(155 / 255f, 1f, 124 / 255f);
    // Use this for initialization
    void Start()
    {

    }
    

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Renames the object with the ID zero-padded to three digits, for example 7 becomes Item007.
    /// Name and icon are set only if those widgets are assigned, and a missing count label ends the
    /// method early. When GetItemTypeState is true the count reads "1" whatever itemCount is.
    /// Otherwise itemCountArg is placed before the number, so "x" and 5 give "x5".
    /// </summary>
    public void InitLevelUpRewardUIList(int itemId, int itemCount, string itemCountArg = "")
    {
        gameObject.name = "Item" + string.Format("{0:d3}", itemId);

        if (ItemName != null)
        {
            ItemName.text = ExlField_Item.GetItemName(itemId, itemCount);
        }

        if (ItemIcon != null)
        {
            string iconName = ExlField_Item.GetItemRes(itemId);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconName);
        }

        if (ItemCount == null)
        {
            return;
        }
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            ItemCount.text = "1";
        }
        else
            ItemCount.text = itemCountArg + itemCount;
    }

    /// <summary>
    /// Like InitLevelUpRewardUIList, but it also sets the count color.
    /// </summary>
    public void InitLevelUpRewardUIListForBattle(int itemId, int itemCount, string itemCountArg = "")
    {
        gameObject.name = "Item" + string.Format("{0:d3}", itemId);

        if (ItemName != null)
        {
            ItemName.text = ExlField_Item.GetItemName(itemId, itemCount);
        }

        if (ItemIcon != null)
        {
            string iconName = ExlField_Item.GetItemRes(itemId);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconName);
        }

        if (ItemCount == null)
        {
            return;
        }
        // Items 10002 to 10004 skip the forced "1" and always show their real count.
        if (ExlField_Item.GetItemTypeState(itemId) && !ifSource(itemId))
        {
            ItemCount.text = "1";
        }
        else
        {
            ItemCount.text = itemCountArg + itemCount;

            if (ifSource(itemId))
            {
                // For those three items, a count above zero is green and zero or below is red.
                // Every other item shown here is green.
                ItemCount.color = itemCount > 0 ? GreenColor : Color.red;
            }
            else
            {
                ItemCount.color = GreenColor;
            }
        }
    }

    /// <summary>
    /// True only for IDs 10002, 10003 and 10004.
    /// </summary>
    private bool ifSource(int itemId)
    {
        return itemId == 10002 || itemId == 10003 || itemId == 10004;
    }
    /// <summary>
    /// Slides from x 660 to x 100*count, starting after 0.3*count+1 seconds. For count 2 it ends at
    /// x 200 after a 1.6 second delay. ResetToBeginning comes first so a replay starts again from
    /// 660.
    /// </summary>
    public void PlayTween(int count)
    {
        Tp.from = new Vector3(660f, 0, 0f);
        Tp.to = new Vector3(100f * count, 0, 0f);
        Tp.delay = count * 0.3f+1f;

        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    public void TSplay()
    {
        // Plays the scale tween forward from its current state, with no reset.
        TS.PlayForward();
    }
}
