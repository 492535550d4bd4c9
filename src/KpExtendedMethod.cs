/*
 * Extension-method forms for strings, GameObjects, int arrays and Vector3 values; the first two
 * forward to Language and KpHelper.
 */
using UnityEngine;

public static class KpExtendedMethod
{
	// 번역
	public static string Tr(this string key)
	{
		return Language.Get(key);
	}

	public static void SetTransformContanierItem(this GameObject container, GameObject item, float ratio)
	{
		KpHelper.SetTransformContanierItem(container, item, ratio);
	}

	public static bool Contain(this int[] values, int value)
	{
		// An empty array gives false.
		return System.Array.IndexOf(values, value) >= 0;
	}

	public static Vector3 Duplicate(this Vector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}
}
