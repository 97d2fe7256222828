/*
 * Turns a customisation camera rig when the pointer is dragged across this UI element, using
 * horizontal movement only and optionally clamping the result.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_CustomisationRotationHelper : MonoBehaviour, IBeginDragHandler , IDragHandler {

    public CustomisationRotationCamera customisationRotationCamera;
    Vector2 _dragPosition;
    public float sensitivity = 0.2f;
    
    public bool clamp;
    public float clampMin;
    public float clampMax;
    float _clampTarget;
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        _dragPosition = eventData.position;
    }

    //interface function for dragging mouse over UI, allows rotation of meldie
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 fromPosToDrag = eventData.position - _dragPosition;
        
        // Rotates about the transform's local up axis by pixels times sensitivity in degrees; with
        // the default 0.2, a 50-pixel drag turns 10 degrees.
        customisationRotationCamera.transform.Rotate(Vector3.up, fromPosToDrag.x * sensitivity);

        if (clamp)
        {
            // clampMin and clampMax bound the raw quaternion y component, not an angle: a pure
            // 60-degree yaw has y equal to sin 30°, which is 0.5.
            _clampTarget = customisationRotationCamera.transform.localRotation.y;
            _clampTarget = Mathf.Clamp(_clampTarget, clampMin, clampMax);
            customisationRotationCamera.transform.localRotation = new Quaternion(0, _clampTarget, 0, customisationRotationCamera.transform.localRotation.w);

        }

        _dragPosition = eventData.position;
    }
}
