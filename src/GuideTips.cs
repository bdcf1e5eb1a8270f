/*
 * Drives the small guide popup. The static OpenGuideTips and CloseGuideTips pair creates,
 * positions and destroys one shared popup object. InitGuideTips fills the popup's icon and its
 * '#'-separated description, and ClickTips pages through the parts. Awake stores the back object
 * in a static, so OpenGuideTips can show it once any popup has woken. Update resizes the
 * background to the description every frame.
 */
using System;





using Object = UnityEngine.Object;

using UnityEngine;

//新手引导小弹窗

public class GuideTips : MonoBehaviour

{

    /// <summary>

    ///图片

    /// </summary>

    public UITexture Icon;



    /// <summary>

    /// 标题

    /// </summary>

    public UILabel Title;



    /// <summary>

    /// 介绍

    /// </summary>

    public UILabel Des;



    /// <summary>

    /// 背景

    /// </summary>

    public UISprite Bg;



    /// <summary>

    /// 标记

    /// </summary>

    public UISprite Marker;



    /// <summary>

    /// 动画

    /// </summary>

    public TweenScale TS;



    /// <summary>

    /// 完整Tips

    /// </summary>

    public static GameObject GuideTip;

    

    public static GuideTips Instance;



    public GameObject Back;

    

    private static GameObject Backobj;



    private void Awake()

    {

        Instance = this;

        Back.SetActive(false);

        Backobj = Back;

    }



    /// <summary>
    /// Runs on every activation, including reactivation by OpenGuideTips, so the back object and
    /// the scale tween restart each time the popup appears.
    /// </summary>
    private void OnEnable()

    {

        Back.SetActive(true);

        PlayTween();

    }



    private void Start()

    {



    }



    private void Update()

    {

        SetBgHight();

    }



    #region 动态设置背景大小

    /// <summary>
    /// Once the description is taller than 90, the background is 31 taller than it; shorter
    /// descriptions keep a fixed 113. Example: a 120-high description gives a 151-high background.
    /// Each height is assigned only when it differs from the current one.
    /// </summary>
    private void SetBgHight()

    {

        if (Des.height > 90)

        {

            if (Bg.height != Des.height+31)

            {

                Bg.height = Des.height+31;

            }

        }

        else

        {

            if (Bg.height != 113)

            {

                Bg.height = 113;

            }

        }



    }

    #endregion



    #region 设置TWEEN

    private bool ifPlayTweenOver = false;

    /// <summary>
    /// The description is hidden and the tween restarted, then PlayTweenOver shows the description
    /// again within this same call, not when the tween ends.
    /// </summary>
    private void PlayTween()

    {

        

        ifPlayTweenOver = false;



        Des.gameObject.SetActive(false);



        TS.ResetToBeginning();

        TS.PlayForward();

        

        PlayTweenOver();

    }

    #endregion



    #region 标记刷新



    private void SetMarker()

    {

        if (Marker.enabled)

        {

            Marker.enabled = false;

        }

        else

        {

            Marker.enabled = true;

        }

    }

    #endregion



    #region 播放结束

    private void PlayTweenOver()

    {

        ifPlayTweenOver = true;

        Icon.color = Color.white;

        Des.gameObject.SetActive(true);

    }

    #endregion



    #region 静态变量和方法

    

    public static void OpenGuideTips(Vector3 newposition,float y)

    {

        if (Backobj != null)

        {

            Backobj.SetActive(true);

        }



        if (GuideTip == null)

        {

			// The prefab is loaded and parented under the city UI only on the first open; later
			// opens reactivate the existing object.
			GameObject pox = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideTips", false, true, true);

			GuideTip = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,pox);



        }

        else

        {

            GuideTip.SetActive(true);  



        }

        GuideTip.transform.position = newposition;

        // The world position is applied first, then the local position is rebuilt with x and z set
        // to zero and y raised by the offset. Only the local height taken from newposition
        // survives.
        GuideTip.transform.localPosition = new Vector3(0,GuideTip.transform.localPosition.y+y,0);

        

    }



    public static void CloseGuideTips()

    {

        if (GuideTip != null)

        {

            Destroy(GuideTip);

        }

        // Cleared even if already null, so the next OpenGuideTips loads a fresh prefab.
        GuideTip = null;

    }

    #endregion

    

    public void PlayScale()

    {

    }

    

    //设置TIPS信息

    public void InitGuideTips(string photo, string title, string des,bool AddNewTp = false)

    {

        if (photo != null)

        {

            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + photo, true, true, true);  

        }



        AllTest = des;

        TextNum = 0;

        SetDes();



    }







    #region 文字Type

    

    int TextNum = 0;

    

    int AllTextNum = 0;

    

    string AllTest;

    

    /// <summary>
    /// Each call shows the part at TextNum and then advances it; the back object stays visible only
    /// while more parts remain. Example: "a#b" first shows a with the back object visible, then b
    /// with it hidden.
    /// </summary>
    void SetDes()

    {

        string [] TempDes = AllTest.Split('#');

        AllTextNum = TempDes.Length;

        Des.text = TempDes[TextNum];

        TextNum++;

        if (TextNum < AllTextNum)

        {

            Back.SetActive(true);

        }

        else

        {

            Back.SetActive(false);

        }

    }

    

    

    

    #region 特效

    /// <summary>

    /// 文字打印机

    /// </summary>

    private void PlayEffect()

    {

        Des.gameObject.SetActive(true);

        TypewriterEffect temp = Des.gameObject.AddComponent<TypewriterEffect>();



    }

    

    public void PlayOver()

    {



    }

    #endregion

    

    public void ClickTips()

    {

        SetDes();

    }

    #endregion

}
