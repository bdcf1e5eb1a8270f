/*
 * Plain data record: position, scale, next and top indices defaulting to -1, depth, angles.
 */
using UnityEngine;

public class ScrollViewPoint
{
	public Vector3 point=Vector3.zero;
	public Vector3 Scale = new Vector3(1, 1, 1);
	public int next=-1;
	public int top=-1;
	public int depth=0;
	public float nextAngle=0;
	public float topAngle=0;
}
