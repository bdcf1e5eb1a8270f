/*
 * Builds a grid of language choices. On enable it clears the table, gathers every non-null row of
 * the Language data table, and lays them out in rows of RowLength items, each one an instance of
 * the item prefab initialised with its row. The title is translated during each build and again on
 * every language-change event, which the component listens to only while enabled. Table layout is
 * deferred with Invoke so that Reposition runs after the new children have been added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LanguageUI : ComponentBase
{
    public int RowLength = 4;

    public UITable table;

    public UILabel title;

    /// <summary>
    /// Local x of the first item in a row. It is reset for each row and advanced by SetPostion.
    /// </summary>
    private int x = -234;

    private int y = 20;

    /// <summary>
    /// Suffix used in row object names. It is never reset, so a later OnEnable keeps counting from
    /// where the previous build stopped.
    /// </summary>
    private int index = 10;

    private void Start()
    {
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt += RefrushLanguage;

        InitItem();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefrushLanguage;
    }

    private void RefrushLanguage()
    {
        title.text = ExlDataMgr.GetTranslation(ExlField_More.GetName(16).ToString());
    }

    private void InitItem()
    {
        if (table.transform.childCount > 0)
        {
            // Old rows are removed first so that re-enabling does not stack a second set of items.
            NGUITools.ClearChildren(table.transform);
        }
        GameObject originalObj = GameAssetCache.LoadPrefab("Prefabs/More/MoreRowLine") as GameObject;
        GameObject originalObj2 = GameAssetCache.LoadPrefab("Prefabs/Language/LanguageFunctionItem") as GameObject;
        RefrushLanguage();
        List<ExlRow> list = new List<ExlRow>();
        for (int num = 0; num < ExlDataMgr.Language.GetRowCount(); num++)
        {
            if (ExlDataMgr.Language.GetRowByIndex(num) != null)
            {
                list.Add(ExlDataMgr.Language.GetRowByIndex(num));
            }
        }
        List<ExlRow> list2 = new List<ExlRow>();
        // list2 refers to the same list object as list, so the RemoveAt calls below consume list
        // as items are placed.
        list2 = list;
        // Ceiling division: 9 languages with RowLength 4 give 9/4 = 2, plus 1 for the remainder,
        // so 3 rows.
        int num2 = ((list2.Count % RowLength == 0) ? (list2.Count / RowLength) : (list2.Count / RowLength + 1));
        for (int i = 0; i < num2; i++)
        {
            GameObject gameObject = NGUITools.AddChild(table.gameObject, originalObj);
            SetRowName(gameObject);
            x = -234;
            y = 20;
            for (int j = 0; j < RowLength; j++)
            {
                // Placement stops once the list is used up, so the last row can hold fewer than
                // RowLength items; in the 9-language example it holds one.
                if (list2.Count != 0 && list2[0] != null)
                {
                    GameObject gameObject2 = SetPostion(NGUITools.AddChild(gameObject, originalObj2));
                    gameObject2.GetComponent<SetItemValue_Language>().Init(list2[0]);
                    list2.RemoveAt(0);
                }
            }
        }

        base.Invoke("RefreshTable", 0.1f);
    }

    private void RefreshTable()
    {
        table.Reposition();
    }

    private List<ExlRow> SortBySortID(List<ExlRow> rows)
    {
        List<ExlRow> list = new List<ExlRow>();
        IEnumerable<ExlRow> enumerable = rows.OrderBy((ExlRow item) => int.Parse(item.GetRowField(ExlField_More.Sort).ToString()));
        foreach (ExlRow item2 in enumerable)
        {
            list.Add(item2);
        }
        return list;
    }

    private GameObject SetPostion(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(x, y);
        // Each item sits 156 units right of the previous one. Starting at -234, a row of four
        // lands at -234, -78, 78 and 234.
        x += 156;
        return obj;
    }

    private void SetRowName(GameObject obj)
    {
        obj.name = "row" + index;
        index++;
    }
}
