/*
 * Moves the camera along its forward axis from its starting position by two-finger pinch, keeping
 * the offset between 0 and maxZoom.
 */
using UnityEngine;

public class CustomisationCamera : MonoBehaviour 
{
	private Vector3 startPosition;
	private float currentZoom;
	public float maxZoom;
	public float zoomFactor;
	private void Start () 
	{
		startPosition = transform.position;
	}
	
	private void Update () 
	{
		PinchZoom();
	}

	private void PinchZoom()
	{
		if(Input.touchCount >= 2)
		{
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

	
			float prevousDelta = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float currentDelta = (touchZero.position - touchOne.position).magnitude;

			// diff is positive when the fingers move together, which pulls the camera back.
			// Spreading from 100 to 140 pixels gives -40, raising currentZoom by 40*zoomFactor.
			float diff = prevousDelta - currentDelta;

			currentZoom -= diff * zoomFactor;
			if(currentZoom < 0)
			{
				currentZoom = 0;
			}
			if(currentZoom > maxZoom)
			{
				currentZoom = maxZoom;
			}
			// Position is rebuilt from startPosition each time rather than accumulated, so the
			// clamped currentZoom alone sets the offset.
			transform.position =  startPosition + transform.forward * currentZoom;
		}
	}
}
