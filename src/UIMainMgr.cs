/*
 * Unity component that shows prompt text from game events in tip boxes created on first use. Start
 * fills in a camera or UI root left unassigned, makes its own object the tip parent and subscribes
 * OnTipBox to DisplayPromptCenterEvt. OnDestroy removes that handler. Each tip box method loads
 * its prefab on first use, adds it under the parent and then reuses the same TipsMgr.
 */
using UnityEngine;

/*
 * 单人模式Mgr
 */
public class UIMainMgr : MonoBehaviour
{

    #region GameObject 字段
    /// <summary>
    /// 三个拖放提示框的父物体
    /// </summary>
    public GameObject _TipBoxParent;
    /// <summary>
    /// 简易提示框
    /// </summary>
    private TipsMgr _TipBox;

    /// <summary>
    /// 走马灯滚动提示框(需要显示玩家和怪的昵称)
    /// </summary>
    private TipsMgr _TipBoxAffiche;
    #endregion

    #region Unity3D 字段
    /// <summary>
    /// 主相机
    /// </summary>
    public Camera _MainCamera;

    /// <summary>
    /// 主界面根节点
    /// </summary>
    public GameObject _UIRoot;
    #endregion

    #region Unity3D 回调



    private void Start()
    {
        if (_MainCamera == null)
        {
            // Used only when no camera was assigned; it takes the NGUI camera that draws the
            // "MyUI" layer.
            _MainCamera = NGUITools.FindCameraForLayer (LayerMask.NameToLayer("MyUI")).gameObject.GetComponent<Camera>();
        }

        if (_UIRoot == null)
        {
            _UIRoot = GameObject.Find("UI Root");
        }




        // Overrides any value set in the inspector, so tip boxes always become children of this
        // object.
        _TipBoxParent = this.gameObject;

        Singleton<Game>.Instance.DisplayPromptCenterEvt += OnTipBox;

    }



    private void Update()
    {

    }

    private void OnDestroy()
    {
        // Removes the handler so the game singleton stops calling into this destroyed component.
        Singleton<Game>.Instance.DisplayPromptCenterEvt -= OnTipBox;
    }
    #endregion

    /// <summary>
    /// 走马灯滚动提示框
    /// </summary>
    /// <param name="text_id"></param>
    /// <param name="text"></param>
    /// <param name="color"></param>
    private void OnTipBoxAffiche(int text_id, string text, int color)
    {
        GameDebug.Log(text_id, "OnTipBoxAffiche - text_id = ");
        GameDebug.Log(text, "OnTipBoxAffiche - text = ");
        GameDebug.Log(color, "OnTipBoxAffiche - color = ");

        if (_TipBoxAffiche == null)
        {
            // If the parent is null, the prefab is loaded but nothing is created, and the load is
            // tried again on the next call.
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/TipBoxAffiche", false, true, true);
            if (_TipBoxParent != null)
            {
                GameObject go = NGUITools.AddChild(_TipBoxParent, prefab);

                UIPanel uipanel = go.GetComponent<UIPanel>();
                // Depth 200 places the scrolling box just below the simple tip box at depth 201.
                uipanel.depth = 200;

                _TipBoxAffiche = go.GetComponent<TipsMgr>();
            }
        }

        if (_TipBoxAffiche != null)
        {
            if (!_TipBoxAffiche.gameObject.activeSelf)
            {
                _TipBoxAffiche.gameObject.SetActive(true);
            }

            _TipBoxAffiche.RollText(text_id, text, color, true);
        }
    }

    /// <summary>
    /// 默认样式 简易飘窗
    /// </summary>
    /// <param name="text_id"></param>
    /// <param name="text"></param>
    /// <param name="color"></param>
    private void OnTipBox(int text_id, string text, int color)
    {
        if (_TipBox == null)
        {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/TipBox", false, true, true);
            if (_TipBoxParent != null)
            {
                GameObject go = NGUITools.AddChild(_TipBoxParent, prefab);

                UIPanel uipanel = go.GetComponent<UIPanel>();
                uipanel.depth = 201;
                _TipBox = go.GetComponent<TipsMgr>();
            }
        }

        if (_TipBox != null)
        {
            // A deactivated box is switched back on before the new text is set.
            if (!_TipBox.gameObject.activeSelf)
            {
                _TipBox.gameObject.SetActive(true);
            }
            _TipBox.SetText(text_id, text, color);
        }

    }



}
