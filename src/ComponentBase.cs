/*
 * Serves as a base for NGUI UI scripts, giving cached access to the panel and tween components. It
 * also provides searches of the object tree for components, pooled cloning of items under grids
 * and tables, and delayed calls. The tween getters fetch a component on this object or add one if
 * it is missing, so TweenAlphaBegin has a tween to configure. CloneInner is static and works on
 * any grid or table, reusing existing child objects as a pool. InitUI and CloseUI are empty hooks
 * for subclasses to override.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComponentBase : MonoBehaviour 
{
    private UIPanel _PanelUI;
    /// <summary>
    /// 获取panel
    /// </summary>
    public UIPanel PanelUI
    {
        get
        {
            // The culling and on-screen flags are set only on the first fetch; later calls return
            // the cached panel unchanged.
            if (_PanelUI == null)
            {
                _PanelUI = GetComponent<UIPanel>();
                _PanelUI.cullWhileDragging = true;
                _PanelUI.alwaysOnScreen = true;
            }
            return _PanelUI;
        }
    }

    private TweenPosition _TweenPosition;
    /// <summary>
    /// 获取位置变换的
    /// </summary>
    public TweenPosition TwnPosition
    {
        get
        {
            if (_TweenPosition == null)
            {
                _TweenPosition = gameObject.GetComponent<TweenPosition>();
                // A missing tween is added here, so these getters hand back a usable component
                // instead of null.
                if (_TweenPosition == null)
                {
                    _TweenPosition = gameObject.AddComponent<TweenPosition>();
                }
            }
            return _TweenPosition;
        }
    }

    private TweenScale _TweenScale;
    /// <summary>
    /// 获取大小变换的
    /// </summary>
    public TweenScale TwnScale
    {
        get
        {
            if (_TweenScale == null)
            {
                _TweenScale = gameObject.GetComponent<TweenScale>();
                if (_TweenScale == null)
                {
                    _TweenScale = gameObject.AddComponent<TweenScale>();
                }
            }
            return _TweenScale;
        }
    }

    private TweenAlpha _TweenAlpha;
    /// <summary>
    /// 获取透明度变换的
    /// </summary>
    public TweenAlpha TwnAlpha
    {
        get
        {
            if (_TweenAlpha == null)
            {
                _TweenAlpha = gameObject.GetComponent<TweenAlpha>();
                if (_TweenAlpha == null)
                {
                    _TweenAlpha = gameObject.AddComponent<TweenAlpha>();
                }
            }
            return _TweenAlpha;
        }
    }

    public TweenAlpha TweenAlphaBegin(float duration, float from, float to, EventDelegate onFinished = null)
    {
        TwnAlpha.from = from;
        TwnAlpha.to = to;
        TwnAlpha.duration = duration;
        TwnAlpha.SetOnFinished(onFinished);

        // Resetting before PlayForward restarts from 'from' even if an earlier run is mid-way; for
        // example, (0.3f, 0f, 1f) fades in from transparent over 0.3 seconds.
        TwnAlpha.ResetToBeginning();
        TwnAlpha.PlayForward();

        return TwnAlpha;
    }

    /// <summary>
    /// 获取子类T控件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public T GetComponentInChild<T>(GameObject go) where T : Component
    {
        // The search checks go itself, then all of its direct children, then runs a full recursive
        // search inside each child in turn. As a result, child 0's deeper descendants are checked
        // before child 1's children, and the first match in this order wins.
        T t = GetComponent<T>(go);
        if (t != null)
        {
            return t;
        }
        int count = go.transform.childCount;
        if (count <= 0)
        {
            return null;
        }
        Transform childTrans = null;
        for (int i = 0; i < count; i++)
        {
            childTrans = go.transform.GetChild(i);

            if (childTrans == null)
            {
                continue;
            }

            t = GetComponent<T>(childTrans.gameObject);

            if (t != null)
            {
                return t;
            }
        }
        // Each recursive call checks the child itself again, which the loop above already did; the
        // outcome is unchanged.
        for (int i = 0; i < count; i++)
        {
            childTrans = go.transform.GetChild(i);
            if (childTrans == null)
            {
                continue;
            }

            t = GetComponentInChild<T>(childTrans.gameObject);
            if (t != null)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取自己T控件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public T GetComponent<T>(GameObject go) where T : Component
    {
        // Null-safe wrapper: a null object gives null instead of an exception.
        if (go == null)
        {
            return null;
        }
        T t = go.GetComponent<T>();
        return t;
    }

    /// <summary>
    /// 获取子节点所有的T组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public T[] GetComponentsInChild<T>(GameObject go) where T : Component
    {
        // Collects into a fresh list and copies it out, in the order the overload below fills it,
        // with go's own component first.
        List<T> tList = new List<T>();

        GetComponentsInChild(go, tList);

        return tList.ToArray();
    }

    /// <summary>
    /// 获取子节点所有的T组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <param name="tList">保存储存的链表</param>
    public void GetComponentsInChild<T>(GameObject go, List<T> tList) where T : Component
    {
        Transform childTrans = null;
        // Checks go itself; the Contains check keeps it from being added twice during
        // recursion.
        T t = GetComponent<T>(go);

        if (t != null && !tList.Contains(t))
        {
            tList.Add(t);
        }


        int count = go.transform.childCount;
        if (count <= 0)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            childTrans = go.transform.GetChild(i);

            if (childTrans == null)
            {
                continue;
            }
            t = GetComponent<T>(childTrans.gameObject);

            if (t != null && !tList.Contains(t))
            {
                tList.Add(t);
            }
        }

        for (int i = 0; i < count; i++)
        {
            childTrans = go.transform.GetChild(i);

            if (childTrans == null)
            {
                continue;
            }

            // Each recursive call repeats the check of the child itself, which the Contains guard
            // deduplicates.
            GetComponentsInChild(childTrans.gameObject, tList);
        }
    }

    /// <summary>
    /// 设置所有直接子物体都在这层中
    /// </summary>
    /// <param name="trans"></param>
    public void SetGameObjectLayerInChild(Transform trans, int layer)
    {
        if (trans == null)
        {
            return;
        }

        // Only direct children change layer; trans itself and deeper descendants keep theirs.
        for (int i = 0; i < trans.childCount; i++)
        {
            trans.GetChild(i).gameObject.layer = layer;
        }
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    /// <param name="paramsList"></param>
    public virtual void InitUI(params object[] paramsList)
    {
    }
    /// <summary>
    /// 关闭UI
    /// </summary>
    public virtual void CloseUI()
    {
    }

    public static List<T> CloneInner<T>(UIWidgetContainer self, int count, GameObject target = null, int startChildIndex = 0, bool ifReposition = false) where T : Component
    {
        // The template is target's T component; if target is null or lacks T, the other overload
        // falls back to the child at startChildIndex.
        return CloneInner<T>(self, count, target != null ? target.GetComponent<T>() : null, startChildIndex, ifReposition);
    }
    /// <summary>
    /// 克隆内部
    /// </summary>
    /// <param name="self"></param>
    /// <param name="count"></param>
    /// <param name="target"></param>
    /// <param name="startChildIndex"></param>
    /// <returns></returns>
    public static List<T> CloneInner<T>(UIWidgetContainer self, int count, Component target = null, int startChildIndex = 0, bool ifReposition = false) where T : Component
    {
        Transform thisTrans = self.transform;
        Transform targetTrans = null;
        // This is the number of children from startChildIndex onward. With no target and none
        // available here there is nothing to copy, so an empty list comes back even when count is
        // positive.
        int childCount = thisTrans.childCount - startChildIndex;
        if (target != null)
        {
            targetTrans = target.transform;
        }
        else if (childCount > 0)
        {
            targetTrans = thisTrans.GetChild(startChildIndex);
        }
        else
        {
            return new List<T>();
        }

        List<T> tList = new List<T>();

        Transform itemTrans = null;
        int max = thisTrans.childCount;
        // Children from startChildIndex are reused in place, and clones of the template fill any
        // shortfall. Example: with 3 children, startChildIndex 0 and count 5, children 0 to 2 are
        // reused and two more are cloned. With count 1, child 0 is reused and the loop below hides
        // children 1 and 2.
        for (int i = startChildIndex; i < count + startChildIndex; i++)
        {
            itemTrans = null;
            if (i < max)
            {
                //把旧的拿出来
                itemTrans = thisTrans.GetChild(i);
            }
            else
            {
                //在重新生成
                itemTrans = GameObject.Instantiate(targetTrans);
                // The parent is set first, then local scale, position and rotation are copied, so
                // each clone sits where the template sits under this container.
                itemTrans.parent = thisTrans;
                itemTrans.localScale = targetTrans.localScale;
                itemTrans.localPosition = targetTrans.localPosition;
                itemTrans.localRotation = targetTrans.localRotation;
            }
            
            itemTrans.gameObject.SetActive(true);
            // Items lacking T get it added, so the returned list holds one T per item handed out.
            T t = itemTrans.GetComponent<T>();
            if (t == null)
            {
                t = itemTrans.gameObject.AddComponent<T>();
            }
            tList.Add(t);
        }

        // Surplus children are deactivated, not destroyed, so later calls with a larger count
        // reuse them.
        for (int i = count + startChildIndex; i < max; i++)
        {
            itemTrans = thisTrans.GetChild(i);
            itemTrans.gameObject.SetActive(false);
        }

        if (self is UIGrid)
        {
            UIGrid grid = self as UIGrid;
            // An enabled grid repositions only when ifReposition is true; a disabled one is
            // enabled instead, with no explicit Reposition call.
            if (grid.enabled)
            {
                if (ifReposition)
                {
                    grid.Reposition();
                }
            }
            else
            {
                grid.enabled = true;
            }
        }
        else if (self is UITable)
        {
            UITable table = self as UITable;
            if (table.enabled)
            {
                if (ifReposition)
                {
                    table.Reposition();
                }
            }
            else
            {
                table.enabled = true;
            }
        }

        return tList;
    }

    /// <summary>
    /// 延时执行
    /// </summary>
    /// <param name="action">执行的方法</param>
    /// <param name="delayTime">延时时间</param>
    protected void CallDelay(System.Action action, float delayTime = 0f)
    {
        // The coroutine runs on this component, so deactivating or destroying its object cancels
        // the pending call.
        StartCoroutine(delayIenumerator(action, delayTime));
    }
    /// <summary>
    /// 延时执行协程
    /// </summary>
    /// <param name="action">执行的方法</param>
    /// <param name="delayTime">延时时间</param>
    /// <returns></returns>
    IEnumerator delayIenumerator(System.Action action, float delayTime = 0f)
    {
        // A null action ends the coroutine without waiting.
        if (action == null)
        {
            yield break;
        }
        // A delay of exactly zero waits one frame through yield return 1 rather than running at
        // once; any other value waits that many seconds of scaled time.
        if (delayTime != 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }
        else
        {
            yield return 1;
        }
        action();
    }
}
