using UnityEngine;

/// <summary>
/// 平面(XY)上的距离, 角度和深度插值
/// </summary>
public class FMath
{
	/// <summary>
	/// XY平面上两点的距离, 不管z
	/// </summary>
	public static float GetDis2DXY(Vector3 from, Vector3 to)
	{
		float x = to.x - from.x;
		float y = to.y - from.y;
		return Mathf.Sqrt(x * x + y * y);
	}

	/// <summary>
	/// 从from指向to的角度(度), x轴正方向为0, 逆时针为正, 范围 -180 到 180
	/// </summary>
	public static float GetAngleXY(Vector3 from, Vector3 to)
	{
		return Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// 按curr在XY平面上走过start到target的比例插值z, 返回相对start的z偏移, 不超过target的z
	/// </summary>
	public static float GetZByXY(Vector3 start, Vector3 target, Vector3 curr)
	{
		float total = GetDis2DXY(start, target);
		if (total <= 0f)
		{
			return 0f;
		}
		float rate = GetDis2DXY(start, curr) / total;
		if (rate > 1f)
		{
			rate = 1f;
		}
		return (target.z - start.z) * rate;
	}
}
