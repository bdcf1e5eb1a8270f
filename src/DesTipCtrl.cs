/*
 * Shows a description tooltip in one of three layouts (titled, untitled, or a separate fixed
 * panel) and keeps the titled or untitled layout inside the camera view. SetDesTip fills the
 * labels, records the active layout in MoveObj and raises a flag. On the next LateUpdate,
 * SetNewPostion multiplies the ancestor scales and unions the world bounds of the widgets under
 * MoveObj into Xmin/Xmax/Ymin/Ymax. It then converts two corners to viewport space and moves the
 * tip back inside when a side leaves the 0..1 range. In both outcomes the tip ends up as a child
 * of the object found at a fixed scene path.
 */
using UnityEngine;
using System.Collections.Generic;

public class DesTipCtrl : ComponentBase
{
    #region Public
    public Camera camera;
    /// <summary>
    /// Parent the tip is moved under after each positioning pass; it is looked up again by path on
    /// every pass.
    /// </summary>
    private GameObject PrentObj;
    /// <summary>
    /// Layout root whose widgets are measured; only SetDesTip assigns it, so it stays null until
    /// SetDesTip has run once.
    /// </summary>
    private GameObject MoveObj;
    public UILabel LabelTitle;
    public UILabel LabelDes;
    public PlayMusic playMusic;
    public UILabel NoTitleLabelDes;
    public GameObject HaveTitleObj;
    public GameObject NoTitleObj;
    public GameObject kezhiPanel;
    #endregion

    #region Private
    List<UIWidget> uiWigetList;



    /// <summary>
    /// World-space bounds of the widgets under MoveObj, written by SetRectPiont and read by
    /// CutScreenLift.
    /// </summary>
    float Xmin;
    float Xmax;
    float Ymin;
    float Ymax;
    /// <summary>
    /// Product of the localScale of MoveObj and its ancestors, recomputed by SetScxy on every
    /// positioning pass.
    /// </summary>
    float Scy = 1;
    float Scx = 1;
    Vector3 _oldVec = new Vector3();
    public GameObject OldVecs;
    /// <summary>
    /// Mirrors the last value passed to SetActive; DesTipMgr reads it through IsActiveSelf to
    /// decide whether to activate or close.
    /// </summary>
    public bool _isActiveSelf;
    public bool IsActiveSelf { get { return _isActiveSelf; } }
    /// <summary>
    /// Set by SetDesTip and cleared by LateUpdate, so positioning runs once per SetDesTip call.
    /// </summary>
    bool LateUpdateFrame = false;
    float newWidth;
    float newHeight;
    #endregion

    void Start()
    {
        // Falls back to the NGUI camera that renders this object's layer when none is assigned;
        // SetNewPostion repeats the same check.
        if (camera == null)//当cmarea为空时重新获取
        {
            UICamera Ucciam = UICamera.FindCameraForLayer(gameObject.layer);
            camera = Ucciam.GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Separates an optional alignment number from the text; Split with a count of 2 cuts only at
    /// the first '&amp;'.
    /// </summary>
    char[] splits = new char[] { '&' };
    /// <summary>
    /// 设置提示文字
    /// </summary>
    public void SetDesTip(string title, string des, bool CommonColor = true, bool haveTitle = true)
    {
        if (BackSoundMgr.Instance.MusicState == 1)
        {
            // The open sound plays only when the background sound state is 1.
            playMusic.Play();
        }

        NGUIText.Alignment strAlignment = NGUIText.Alignment.Center;

        LateUpdateFrame = true;
        kezhiPanel.SetActive(false);

        //设置文字对齐方式
        string[] strs = des.Split(splits, 2);

        // The prefix is parsed only when a Chinese language row exists and the current language
        // string differs from its system name; otherwise "1&Hello", for example, is shown with the
        // prefix still in it.
        bool isNotChinese = false; 
        if(ExlField_Language.getLanguageLine(LanguageEnum.Chinese.ToString()) != null)
        {
            if (Game.Instance.languageStr !=ExlField_Language.getLanguageLine(LanguageEnum.Chinese.ToString()).GetRowField(ExlField_Language.SystemName).ToString())
            {
                isNotChinese = true;
            }
        }
        if(isNotChinese)
        { 
            //非中文要进行文字对齐方式设置去掉标志符
            int align;
            // For example, "2&Hello" gives Right alignment and the text "Hello", while "0&Hello"
            // or "3&Hello" give Center.
            if(strs.Length >1 && int.TryParse(strs[0], out align)) //当传入时进行判断  =1为不传感，进行兼容已有配置
            {
                // The prefix must be an integer, otherwise the text is left whole. Anything after a
                // second '&' stays in the text.
                if(align==1)
                {
                    strAlignment = NGUIText.Alignment.Left;
                }
                else if(align==2)
                {
                    strAlignment = NGUIText.Alignment.Right;
                }
                else
                {
                    strAlignment = NGUIText.Alignment.Center;
                }
  
                des = strs[1];
            }

        }

        if (haveTitle)
        {
            HaveTitleObj.SetActive(true);
            NoTitleObj.SetActive(false);

            //设置文字对齐方式
            if (LabelDes != null)
            {
                LabelDes.alignment = strAlignment;
                LabelTitle.text = title;
                LabelDes.text = des;
            }
            // MoveObj decides which layout SetNewPostion measures on the next LateUpdate.
            if (HaveTitleObj.activeSelf)
            {
                MoveObj = HaveTitleObj;
            }
        }
        else
        {

            HaveTitleObj.SetActive(false);
            NoTitleObj.SetActive(true);

            if (NoTitleObj.activeSelf)
            {
                MoveObj = NoTitleObj;
            }

            NoTitleLabelDes.overflowMethod = UILabel.Overflow.ResizeFreely;//重置文字处理方式

            //设置文字对齐方式
            if (NoTitleLabelDes != null)
            {
                NoTitleLabelDes.alignment = strAlignment;
                NoTitleLabelDes.text = des;
            }
            
            // Untitled text first grows freely on one line; when it comes out wider than 550 it is
            // switched to a fixed width of 550 that grows in height, so an 800-wide line wraps
            // into several 550-wide lines.
            if (NoTitleLabelDes.localSize.x>550)//超过最大字符处理
            {
                NoTitleLabelDes.alignment = strAlignment;
                NoTitleLabelDes.overflowMethod = UILabel.Overflow.ResizeHeight;
                NoTitleLabelDes.width =550;
                NoTitleLabelDes.MakePixelPerfect();
            }
            NoTitleLabelDes.color = Color.white;
            if(!CommonColor)
            {
                LabelDes.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Shows only the fixed panel; it does not raise LateUpdateFrame, so no bounds check or
    /// reparenting follows.
    /// </summary>
    public void SetDesTip_kezhi()
    {
        if (BackSoundMgr.Instance.MusicState == 1)
        {
            playMusic.Play();
        }
        kezhiPanel.SetActive(true);
        NoTitleObj.SetActive(false);
        HaveTitleObj.SetActive(false);
    }

    void Update()
    {
        
    }
    /// <summary>
    /// 设置提示中坐标
    /// </summary>
    public void SetNewPostion()
    {
        if (camera == null)//当cmarea为空时重新获取
        {
            UICamera Ucciam = UICamera.FindCameraForLayer(gameObject.layer);
            camera = Ucciam.GetComponent<Camera>();
        }


        string objPath = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";
        PrentObj = GameObject.Find(objPath);
        // With the default argument, only active widgets in MoveObj's hierarchy are gathered.
        UIWidget[] uiUIWidgets = MoveObj.GetComponentsInChildren<UIWidget>();


        // GetComponentsInParent includes MoveObj itself, so its own scale and the scale of every
        // ancestor enter the product.
        Transform[] scxy = MoveObj.GetComponentsInParent<Transform>();

        // The order matters: the scale must be set before SetRectPiont uses Scx and Scy, and the
        // bounds must be set before CutScreenLift reads them.
        SetScxy(scxy);

        SetRectPiont(uiUIWidgets);
        CutScreenLift();
    }

    //获取缩放倍数
    void SetScxy(Transform[] scxy)
    {
        Scx = 1;
        Scy = 1;
        // For example, scales of 2, 0.5 and 0.0025 give Scx = 0.0025.
        int scLangth = scxy.Length;
        if (scxy != null && scLangth > 0)
        {
            for (int i = 0; i < scLangth; i++)
            {
                Scx = Scx * scxy[i].localScale.x;
                Scy = Scy * scxy[i].localScale.y;
            }
        }
    }

    //获取最大最小坐标值
    void SetRectPiont(UIWidget[] uiUIWidgets)
    {
        // The first widget seeds the box and each later one can only widen it. For example, a
        // widget centred at (0,0) with width 2 gives Xmin -1 and Xmax 1, and a second one centred
        // at (2,0) with width 2 widens Xmax to 3. With no widgets, the previous bounds stay.
        for (int i = 0; i < uiUIWidgets.Length; i++)
        {
            // Widget pixels are multiplied by the widget's own scale and the accumulated parent
            // scale so the size is comparable with the world-space worldCenter.
            float width = uiUIWidgets[i].width * uiUIWidgets[i].GetComponent<Transform>().localScale.x * Scx;
            float height = uiUIWidgets[i].height * uiUIWidgets[i].GetComponent<Transform>().localScale.y * Scy;
            float cenX = uiUIWidgets[i].worldCenter.x;
            float cenY = uiUIWidgets[i].worldCenter.y;

            if (i == 0)
            {
                Xmax = cenX + width / 2;
                Xmin = cenX - width / 2;
                Ymax = cenY + height / 2;
                Ymin = cenY - height / 2;
            }
            else
            {
                Xmax = Xmax > cenX + width / 2 ? Xmax : cenX + width / 2;
                Xmin = Xmin < cenX - width / 2 ? Xmin : cenX - width / 2;
                Ymax = Ymax > cenY + height / 2 ? Ymax : cenY + height / 2;
                Ymin = Ymin < cenY - height / 2 ? Ymin : cenY - height / 2;
            }
            Vector3 insertVec = camera.WorldToViewportPoint(new Vector3(Xmin, Ymax, 0));
        }

    }
    public void CloseTip()
    {
        DesTipMgr.CloseTip();
    }

    public void SetActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
        _isActiveSelf = isActive;
    }
    /// <summary>
    /// 是否左右超出视野
    /// </summary>
    void CutScreenLift()
    {
        // Only the top-right and bottom-left corners are converted to viewport space, which is
        // enough to test all four edges.
        Vector3 maxVec = new Vector3(Xmin, Ymax, 0);
        Vector3 maxVec2 = new Vector3(Xmax, Ymax, 0);
        Vector3 minVec = new Vector3(Xmin, Ymin, 0);
        Vector3 minVec2 = new Vector3(Xmax, Ymin, 0);
        Vector3 insertVec = camera.WorldToViewportPoint(maxVec2);
        Vector3 insertVec2 = camera.WorldToViewportPoint(minVec);
        CutScreenRight(insertVec, insertVec2);
    }

    void LateUpdate()
    {
        // Positioning is deferred from SetDesTip to LateUpdate, after all Update calls of the
        // frame.
        if (LateUpdateFrame)
        {
            SetNewPostion();
            LateUpdateFrame = false;
        }
    }

    /// <summary>
    /// 是否左右超出视野
    /// </summary>
    void CutScreenRight(Vector3 maxVec, Vector3 minVec)
    {

        // The tip's own viewport position is shifted by how far the box overshoots plus a 0.05
        // margin. For example, a centre x of 0.8 and a right edge of 1.1 give newX = 0.8 - 0.1 -
        // 0.05 = 0.65, and a left edge of -0.2 with a centre of 0.1 gives 0.1 + 0.2 + 0.05 = 0.35.
        Vector3 cenpos = camera.WorldToViewportPoint(gameObject.transform.position);
        bool isRight = false;
        float newX = cenpos.x;
        float newY = cenpos.y;
        float ScreenOffset = 0.05f;

        if (maxVec.x > 1)
        {
            newX = cenpos.x - (maxVec.x - 1) - ScreenOffset;
            isRight = true;
        }
        // If both sides overflow, this later assignment wins; the same holds for the bottom check
        // over the top one.
        if (minVec.x < 0)
        {

            newX = (cenpos.x + 0 - minVec.x) + ScreenOffset;
            isRight = true;
        }

        if (maxVec.y > 1)
        {
            newY = cenpos.y - (maxVec.y - 1) - ScreenOffset;
            isRight = true;
        }
        if (minVec.y < 0)
        {
            newY = (cenpos.y + 0 - minVec.y) + ScreenOffset;
            isRight = true;
        }
        // With no overflow the tip is only moved under PrentObj, and setting Transform.parent
        // keeps the world position, so it stays where it is on screen.
        if (isRight)
        {
            CorrectCoord(newX, newY);
        }
        else
        {
            this.transform.parent = PrentObj.gameObject.transform;
            NGUITools.MarkParentAsChanged(PrentObj);
        }
    }

    /// <summary>
    /// 纠正坐标
    /// </summary>
    /// <param name="offsetX"></param>
    /// <param name="offsetY"></param>
    void CorrectCoord(float offsetX, float offsetY)
    {
        // The viewport point keeps z at 0 when it is converted back to world space.
        Vector3 newVec = new Vector3();
        newVec.x = offsetX;
        newVec.y = offsetY;
        newVec.z = 0;
        newVec = camera.ViewportToWorldPoint(newVec);

        SetTipCoord(newVec);
    }

    /// <summary>
    /// 设置坐标
    /// </summary>
    /// <param name="newVec"></param>
    void SetTipCoord(Vector3 newVec)
    {
        this.transform.parent = PrentObj.gameObject.transform;
        // MarkParentAsChanged lets the NGUI widgets under the tip pick up their new parent before
        // the world position is applied.
        NGUITools.MarkParentAsChanged(PrentObj);
        this.transform.position = newVec;
        return;
    }
}
