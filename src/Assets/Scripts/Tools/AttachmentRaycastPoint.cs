/*
 * Moves this object in local space within x/y bounds, keeping the total offset in xyPos so Reset
 * can undo it.
 */
using UnityEngine;

public class AttachmentRaycastPoint : MonoBehaviour {

	public float minX, maxX, minY, maxY;
	public Vector3 xyPos;

	public void Shift(Vector3 shiftValue)
	{
		Vector3 oldXYPos = xyPos;
		xyPos += shiftValue;

		xyPos.x = Mathf.Clamp(xyPos.x, minX, maxX);
		xyPos.y = Mathf.Clamp(xyPos.y, minY, maxY);

		// The real move after clamping: xyPos.x 0.9, maxX 1, shift 0.3 moves only 0.1.
		Vector3 trueShiftValue = xyPos - oldXYPos;

		transform.Translate(trueShiftValue, Space.Self);
	}

	public void Reset()
	{
		transform.Translate(-xyPos, Space.Self);
		xyPos = Vector3.zero;
	}
}
