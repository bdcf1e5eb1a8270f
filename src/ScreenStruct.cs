/*
 * Two static screen dimensions, both starting at zero.
 */
using UnityEngine;

public class ScreenStruct
{
	public static float Height = 0;
	public static float Width = 0;
}
