using UnityEngine;

/*
 ScriptableObject : 可以将对象序列化保存为一个资源文件
 */
public class AnimationCurveAsset : ScriptableObject
{
	/// <summary>
	/// The curve.
	/// 曲线: x轴是时间, y轴是值
	/// </summary>
	public AnimationCurve Curve;
}
