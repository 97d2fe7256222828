/*
 * Reports press, release and hold of the first touch, falling back to the left mouse button, and
 * stores each screen position in start, end and current. Update polls all three every frame, so
 * those fields stay current for any reader even when nobody checks the return values.
 */
using UnityEngine;

public class TouchInputDetector : MonoBehaviour
{
	public Vector2 start;
	public Vector2 end;
	public Vector2 current;

	private void Awake()
	{
		Input.simulateMouseWithTouches = true;
	}

	public bool TouchDown()
	{
		if (Input.touches.Length > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Began)
			{
				start = Input.touches[0].position;
				return true;
			}
		}

		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			start = Input.mousePosition;
			return true;
		}

		return false;
	}

	public bool TouchUp()
	{
		if (Input.touches.Length > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Ended)
			{
				end = Input.touches[0].position;
				return true;
			}
		}

		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			end = Input.mousePosition;
			return true;
		}

		return false;
	}

	public bool Touching()
	{
		if (Input.touches.Length > 0)
		{
			// Began and Ended frames are excluded, so a touch counts as held only between its
			// press and release frames.
			if (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved)
			{
				current = Input.touches[0].position;
				return true;
			}
		}

		if (Input.GetKey(KeyCode.Mouse0))
		{
			current = Input.mousePosition;
			return true;
		}

		return false;
	}

	private void Update()
	{
		TouchDown();
		TouchUp();
		Touching();
	}
}
