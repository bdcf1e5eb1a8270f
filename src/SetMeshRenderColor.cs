/*
 * Sets the material colour of every MeshRenderer under this object. Reading material gives each
 * renderer its own material instance.
 */
using UnityEngine;

public class SetMeshRenderColor : ComponentBase
{
    public void SetRenderColor(Color color)
    {
        //设置字体效果
        MeshRenderer[] renderers = this.GetComponentsInChild<MeshRenderer>(this.gameObject);

        if (renderers == null)
        {
            return;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.color = color;
        }
    }
}
