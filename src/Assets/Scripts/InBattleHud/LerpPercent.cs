/*
 * Linear interpolation between two points: percent 0 gives start, 1 gives end, unclamped.
 */
using UnityEngine;

public class LerpPercent : MonoBehaviour
{
	public static Vector3 GetLerpPercent(Vector3 start, Vector3 end, float percent)
	{
		return (start + percent * (end - start));
	}
}
