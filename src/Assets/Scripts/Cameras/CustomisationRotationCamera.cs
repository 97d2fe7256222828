/*
 * Shows a separate camera at another camera's pose and can ease this object's rotation back to
 * zero. Once the rotation is back, the camera can optionally switch itself off.
 */
using UnityEngine;
using System.Collections;

public class CustomisationRotationCamera : MonoBehaviour {

    public Camera rotationCamera;
    public AudioListener audioListener;

    public bool transitioningIntoPosition;
    public float snapBackSpeed = 3.5f;

    public void EnableCamera(GameObject target)
    {
        rotationCamera.transform.position = target.transform.position;
        rotationCamera.transform.eulerAngles = target.transform.eulerAngles;
        rotationCamera.enabled = true;
        // The audio listener is moved onto the rotation camera, so sound is heard from its
        // position.
        audioListener.transform.parent = rotationCamera.transform;
        audioListener.transform.position = rotationCamera.transform.position;
    }

    public void DisableCamera()
    {
        rotationCamera.enabled = false;
    }

    public void RotateBackIntoPosition(bool disableOncompletion)
    {
        transitioningIntoPosition = true;
        StartCoroutine(RotateIntoPosition(disableOncompletion));
    }

    IEnumerator RotateIntoPosition(bool disableOncompletion)
    {
        // This is the length of the Euler-angle vector, not a true angle. Above 180 the step is
        // negated, so MoveTowards pushes the angles up past 360, where they wrap back near 0. For
        // example, y = 350 steps to 353.5 and then wraps toward zero.
        var angle = Vector3.Distance(transform.eulerAngles, Vector3.zero);
        float rotationSpeed = snapBackSpeed;

        if(angle > 180)
        {
            rotationSpeed = -snapBackSpeed;
        }

        while(angle > 8f)
        {
            transform.eulerAngles = Vector3.MoveTowards(transform.eulerAngles, Vector3.zero, rotationSpeed);
            angle = Vector3.Distance(transform.eulerAngles, Vector3.zero);
            yield return 0;
        }

        // The loop stops within 8 units, so the last bit of rotation is snapped directly to zero.
        transform.eulerAngles = Vector3.zero;

        transitioningIntoPosition = false;
        //If true: disables camera for BodyAnimator component to gain access back to the camera
        yield return new WaitForEndOfFrame();

        if (disableOncompletion)
        {
            DisableCamera();
        }

        yield return 0;
    }
}
