/*
 * Assigns a sorting layer, named after the TargetLayer enum value, to every Renderer under this
 * object. It can also write the enum's numeric value into the sorting order of NGUI panels and
 * draw calls. Awake applies the layer at once and again after InitTime seconds through Invoke,
 * which calls the parameterless overload by name. ExecuteInEditMode lets Awake run in the editor
 * too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResourceSortLayer : ComponentBase {

    /// <summary>
    /// 目标Layer
    /// </summary>
	public LayerTarget TargetLayer;
    /// <summary>
    /// sorting Layer
    /// </summary>
	string targetLayerName;

    /// <summary>
    /// 初始化时间
    /// </summary>
    public float InitTime = 0f;
	void Awake ()
	{
        InitLayer(TargetLayer);

        // The second pass, after InitTime seconds, reapplies the layer to whatever renderers exist
        // at that time.
        Invoke("InitLayer", InitTime);

	}
	
	// Update is called once per frame
	void Update()
    {
	}

    void InitLayer()
    {
        InitLayer(TargetLayer);
    }

    public void InitLayer(LayerTarget target)
    {
        // The enum name becomes the sorting layer name, so a sorting layer must exist under each
        // LayerTarget name used.
        targetLayerName = target.ToString();
        TargetLayer = target;

        if (!string.IsNullOrEmpty(targetLayerName))
        {
            Renderer[] renders = this.GetComponentsInChild<Renderer>(this.gameObject);
            if (renders == null)
            {
                return;
            }
            Renderer renderer = null;
            for (int i = 0; i < renders.Length; i++)
            {
                renderer = renders[i];
                renderer.sortingLayerName = targetLayerName;
            }
        }
    }
    /// <summary>
    /// Runs the same pass with a layer name from the caller, leaving TargetLayer and the stored
    /// name unchanged.
    /// </summary>
    public void InitLayer(string tagLayer)
    {
        if (!string.IsNullOrEmpty(tagLayer))
        {
            Renderer[] renders = this.GetComponentsInChild<Renderer>(this.gameObject);
            if (renders == null)
            {
                return;
            }
            Renderer renderer = null;
            for (int i = 0; i < renders.Length; i++)
            {
                renderer = renders[i];
                renderer.sortingLayerName = tagLayer;
            }
        }
    }

    /// <summary>
    /// 初始化NGUI的层级.(会造成Draw call 变大)
    /// </summary>
    /// <param name="target"></param>
    public void InitNGUILayer(LayerTarget target)
    {
        targetLayerName = target.ToString();
        if (!string.IsNullOrEmpty(targetLayerName))
        {
            UIWidget[] widgets = this.GetComponentsInChild<UIWidget>(this.gameObject);
            if (widgets == null)
            {
                return;
            }
            UIWidget widget = null;
            for (int i = 0; i < widgets.Length; i++)
            {
                widget = widgets[i];
                // The enum's integer value becomes the sorting order on both the widget's panel
                // and its draw call; a value of 3 sets order 3 on each.
                widget.panel.sortingOrder = (int)target;
                widget.drawCall.sortingOrder = (int)target;
            }
        }
    }
}
