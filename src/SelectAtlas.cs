/*
 * Debug helper that, in Awake, in Start and then on every frame, logs each child UISprite whose
 * atlas is named "LoginAtlas".
 */
using UnityEngine;

/// <summary>
/// 用于调试查看该GameObject上挂载的Sprite中图集名称是否是LoginAtlas
/// </summary>
public class SelectAtlas : ComponentBase
{
    private UISprite[] _UISpriteList;

	private void Awake()
	{
        Test();
	}

	private void Start()
    {
        Test();
    }

    private void Update()
    {
        Test();
    }

    void Test()
    {
        // The sprite list is fetched again on each call, so sprites added at runtime are found
        // too.
        _UISpriteList = GetComponentsInChild<UISprite>(gameObject);
        if (_UISpriteList == null)
            return;

        for (int i = 0; i < _UISpriteList.Length; i++)
        {
            if (_UISpriteList[i].atlas != null
                && _UISpriteList[i].atlas.name == "LoginAtlas")
            {
                Debug.Log("-----------UIWidgetList.name = " + _UISpriteList[i].gameObject.name + "    atlas name = " + _UISpriteList[i].atlas.name);
            }
        }
    }
}
