/*
 * Lets the player turn the object by dragging on it, and eases it back to preset yaw angles.
 * OnMouseDown marks a drag as begun on the object and kills any running auto-rotation Job. Update
 * then maps pointer movement since the press to a clamped tilt and a free yaw. On release, unless
 * a customising view is active, RotateToNormal waits three seconds and then eases back to
 * defaultRotation. The RotateTo* methods set _customising and the target yaw, then start
 * AutoRotate, which eases twice as fast and with no delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CreatureCustomisationViewer : MonoBehaviour {

	private Vector3 startClickPosition;
	private Vector3 startRotation;

	public float minTilt;
	public float maxTilt;
	private Job _autoRotation;
	private float _targetRotation;
	public float defaultRotation;
	public float tailRotation;
	public float backRotation;
	private bool _clickedOnCreature;
	private bool _customising;
	public bool allowRotation;

	private void Update ()
	{
		if(allowRotation)
		{
			if(!EventSystem.current.IsPointerOverGameObject())
			{
				// Rotation runs only while the button is held, the press began on the object, and
				// fewer than two touches are down, since two or more touches are pinch input. A
				// pointer over UI skips the whole block, so the drag flag survives that frame.
				if(Input.GetMouseButton(0)  && _clickedOnCreature && Input.touchCount < 2)
				{
					if(Input.GetMouseButtonDown(0))
					{
						startClickPosition = Input.mousePosition;
						startRotation = transform.rotation.eulerAngles;
						// eulerAngles gives x in 0..360, and DeltaAngle maps it to -180..180 so
						// the clamp against minTilt and maxTilt works for upward tilts, e.g. 350
						// becomes -10.
						startRotation.x = Mathf.DeltaAngle(0, startRotation.x);
					}
					else
					{
						// One pixel of movement gives one degree. With start y 300, current y 280
						// and startRotation.x 0, x becomes 20 before clamping; moving the pointer
						// left increases yaw.
						Vector3 currentRotation = new Vector3(Mathf.Clamp(startRotation.x + (startClickPosition.y - Input.mousePosition.y), minTilt, maxTilt), startRotation.y + (startClickPosition.x - Input.mousePosition.x), 0);
						transform.rotation = Quaternion.Euler(currentRotation);
					}
				}
				else
				{
					// Any frame without a qualifying hold ends the drag, so a new drag needs a
					// fresh press on the object.
					_clickedOnCreature = false;
				}
			}
		}
	}

	private void OnMouseDown()
	{
		_clickedOnCreature = true;
		if(_autoRotation != null)
		{
			_autoRotation.kill();
		}
	}

	private void OnMouseUp()
	{
		// In the face, back or tail views the object stays where it was released.
		if(!_customising)
		{
			_targetRotation = defaultRotation;
			_autoRotation = new Job(RotateToNormal(), true);
		}
	}

	IEnumerator RotateToNormal()
	{
		yield return new WaitForSeconds(3.0f);
		Quaternion currentRotation = Quaternion.AngleAxis(_targetRotation, Vector3.up);
		float currentAngle = Quaternion.Angle(transform.rotation, currentRotation);
		// The loop stops within 5 degrees of the target; the angle is measured before each step.
		// Slerp by deltaTime*5 moves about 8% of the remaining angle per frame at 60 fps.
		while(currentAngle > 5)
		{
			currentAngle = Quaternion.Angle(transform.rotation, currentRotation);
			transform.rotation = Quaternion.Slerp(transform.rotation, currentRotation, Time.deltaTime * 5.0f);
			yield return null;
		}
	}

	IEnumerator AutoRotate()
	{
		Quaternion currentRotation = Quaternion.AngleAxis(_targetRotation, Vector3.up);
		float currentAngle = Quaternion.Angle(transform.rotation, currentRotation);
		while(currentAngle > 5)
		{
			currentAngle = Quaternion.Angle(transform.rotation, currentRotation);
			transform.rotation = Quaternion.Slerp(transform.rotation, currentRotation, Time.deltaTime * 10.0f);
			yield return null;
		}
	}

	public void RotateToDefault()
	{
		_customising = false;
		if(_autoRotation != null) _autoRotation.kill();
		_targetRotation = defaultRotation;
		_autoRotation = new Job(AutoRotate(), true);
	}

	/// <summary>
	/// Targets the same yaw as RotateToDefault but sets _customising, so releasing a drag does not
	/// start the delayed return.
	/// </summary>
	public void RotateToFace()
	{
		_customising = true;
		if(_autoRotation != null) _autoRotation.kill();
		_targetRotation = defaultRotation;
		_autoRotation = new Job(AutoRotate(), true);
	}

	public void RotateToBack()
	{
		_customising = true;
		if(_autoRotation != null) _autoRotation.kill();
		_targetRotation = backRotation;
		_autoRotation = new Job(AutoRotate(), true);
	}

	public void RotateToTail()
	{
		_customising = true;
		if(_autoRotation != null) _autoRotation.kill();
		_targetRotation = tailRotation;
		_autoRotation = new Job(AutoRotate(), true);
	}
}
