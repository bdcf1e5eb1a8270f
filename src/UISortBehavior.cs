/*
 * On Awake this collects the materials of every Renderer on this object and its descendants.
 * Whenever the RenderQueue field differs from the last value applied, it sets each material's
 * renderQueue to that field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISortBehavior : MonoBehaviour
{
    public int RenderQueue;

    private int _RenderQueue;
    private List<Material> _Materials;

    Renderer _Render;
    void Awake()
    {
        SetMaterials(gameObject);
    }

    /// <summary>
    /// 设置Materials
    /// </summary>
    /// <param name="obj"></param>
    void SetMaterials(GameObject obj)
    {
        if (obj == null)
            return;

        if(_Materials == null)
        {
            _Materials = new List<Material>();
        }

        _Render = obj.GetComponent<Renderer>();

        if(_Render != null)
        {
            // Renderer.materials returns this renderer's own material instances, so the changes
            // below leave shared material assets as they are.
            foreach(var item in _Render.materials)
            {
                if(_Materials.Contains(item))
                {
                    continue;
                }

                _Materials.Add(item);
            }
        }

        Transform childObj;
        for(int i = 0; i < obj.transform.childCount; i ++)
        {
            childObj = obj.transform.GetChild(i);
            if (childObj == null)
                continue;

            SetMaterials(childObj.gameObject);
        }
    }


    /*
     
    这个测试类是用来使材质指向正确的RenderQueue的，然后接受编辑器相关参数，
    更新,这样不需要一个一个的修改材质，如果直接用了它 也可以减少你的修改
    结构,注意结构中必须包含UI，为了使UI的排序正确，可以自行测试修改
         */
    void Start()
    {
  
    }

    /// <summary>
    /// Call this after adding children so their materials join the list; the list is never cleared,
    /// so materials collected earlier stay in it.
    /// </summary>
    public void ReUpdate()
    {
        SetMaterials(gameObject);

        UpdateSortUIByRenderQueue();
    }

    void Update()
    {
        // _RenderQueue starts at 0, so a RenderQueue of 0 is not applied by Update until the value
        // changes or UpdateSortUIByRenderQueue is called.
        if (RenderQueue == _RenderQueue)
        {
            return;
        }

        UpdateSortUIByRenderQueue();
    }

    public void UpdateSortUIByRenderQueue()
    {
        foreach (Material m in _Materials)
        {
            if (m.renderQueue != RenderQueue)
            {
                m.renderQueue = RenderQueue;
            }
        }

        _RenderQueue = RenderQueue;
    }

}
