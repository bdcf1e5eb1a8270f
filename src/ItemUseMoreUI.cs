/*
 * A quantity picker window. Init sets a count between 1 and a maximum and moves the slider to
 * match. The add and reduce buttons step the count, and OnChangeBar turns the slider position back
 * into a count and shows it on the label. Submitting passes the chosen count and the object given
 * to Init to the stored callback, then closes the window through WorldUIMain.
 */
using UnityEngine;

public class ItemUseMoreUI : ComponentBase
{
    public delegate void OnSubmit(object obj1, object obj2);

    private const int _MinCount = 1;

    public UISlider ScrollBar;
    public UILabel LabelCount;

    private ItemUseMoreUI.OnSubmit _OnSubmit;
    private int _CurrCount;
    private object _Obj;
    private int _MaxCount = 1;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// A maxCount below 1 returns before anything is stored, so the window keeps its previous
    /// object, count and callback. defautCount is raised to 1 here but is not lowered to maxCount.
    /// </summary>
    public void Init(int defautCount, int maxCount, object obj, ItemUseMoreUI.OnSubmit submit)
    {
        if (defautCount < 1)
        {
            defautCount = 1;
        }

        if (maxCount < 1)
        {
            return;
        }

        this._Obj = obj;
        this._MaxCount = maxCount;
        this._CurrCount = defautCount;

        // The count maps linearly onto the slider. With max 11 and count 6 the value is 5/10 =
        // 0.5, and OnChangeBar's floor(0.5 * 10) + 1 gives 6 back. A max of 1 pins the slider at 0
        // and the count at 1.
        this.ScrollBar.value = this._MaxCount > 1 ? (float)(this._CurrCount - 1) / (float)(this._MaxCount - 1) : 0f;
        OnChangeBar();

        this._OnSubmit = submit;
    }

    public void OnClickAdd()
    {
        this._CurrCount += 1;
        if (this._CurrCount > this._MaxCount)
        {
            this._CurrCount = this._MaxCount;
        }

        this.ScrollBar.value = this._MaxCount > 1 ? (float)(this._CurrCount - 1) / (float)(this._MaxCount - 1) : 0f;
    }

    public void OnClickReduce()
    {
        this._CurrCount -= 1;
        if (this._CurrCount < 1)
        {
            this._CurrCount = 1;
        }

        this.ScrollBar.value = this._MaxCount > 1 ? (float)(this._CurrCount - 1) / (float)(this._MaxCount - 1) : 0f;
    }

    public void OnClickSubmit()
    {
        if (this._OnSubmit != null)
        {
            // The count goes out boxed as the first argument, and the object from Init as the
            // second.
            this._OnSubmit(this._CurrCount, this._Obj);
        }
        this.OnClickClose();
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    private void SetLabelCount(string text)
    {
        this.LabelCount.text = text;
    }

    public void OnChangeBar()
    {
        if (this.ScrollBar == null)
        {
            return;
        }

        this._CurrCount = Mathf.FloorToInt(this.ScrollBar.value * (this._MaxCount - 1)) + 1;
        this.SetLabelCount(this._CurrCount.ToString());
    }
}
