using UnityEngine;

/// <summary>
/// One key of a UIAnimation: from time keys on, the element shows this sprite or texture frame with
/// this look.
/// </summary>
[System.Serializable]
public class UIKeyStruct
{
    public int Frame = 0;

    public float keys = 0f;

    public EUIComponentType _ComponentType = EUIComponentType.EUISpite;

    public UIAtlas _UIAtlas = null;

    public string _SpriteName = string.Empty;

    public Texture _Texture = null;

    public UIBasicSprite.Type _Type = UIBasicSprite.Type.Simple;

    public int _Depth = 0;

    public Color _Color = Color.white;

    public UIWidget.Pivot _Pivot = UIWidget.Pivot.Center;

    public Vector2 _Size = Vector2.zero;

    public Transform _Transform = null;
}
