using UnityEngine;

/// <summary>
/// 资源方向定义
/// </summary>
public class FResourceDir
{
    //左
    public static Vector3 LeftDir = new Vector3(-1,1,1);
    //右
    public static Vector3 RightDir = new Vector3(1,1,1);
}
