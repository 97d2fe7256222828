/*
 * Number keys switch the view between up to nine trailer cameras and the normal battle camera.
 * Each press of 1 to 9 deactivates every camera object, activates the chosen one, starts its
 * animation, then tells battleCamera and creatureBattleInput to use trailer mode with that
 * object's camera; 0 deactivates them all and switches both back. This class never touches index 0
 * of either array, so camera N lives at index N.
 */
using UnityEngine;

public class TrailerCamera : MonoBehaviour
{
    public BattleCamera battleCamera;
    CreatureBattleInput creatureBattleInput;
    /// <summary>
    /// Filled in Start from the first child of each camera object, at the same index.
    /// </summary>
    private Camera[] _cameras = new Camera[10];

	public GameObject[] cameraGameobjects = new GameObject[10];


	// Use this for initialization
	void Start () 
	{
        // Starts at 1 because index 0 is not used; every object from index 1 up must have a first
        // child carrying a Camera, or GetChild fails.
        for (int i = 1; i < cameraGameobjects.Length; i++)
        {
            _cameras[i] = cameraGameobjects[i].transform.GetChild(0).GetComponent<Camera>();
        }

        // creatureBattleInput is private and not serialized, so it is still null here and is
        // looked up in the scene.
        if (creatureBattleInput == null)
        {
            creatureBattleInput = FindObjectOfType<CreatureBattleInput>();
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
		// Key 0 returns to the normal view: all trailer objects off, then battleCamera and
		// creatureBattleInput leave trailer mode.
		if (Input.GetKeyDown(KeyCode.Alpha0))
		{
			DisableAllCameras();
            battleCamera.DisableTrailerCam();
            creatureBattleInput.DisableTrailerCameraInput();
        }

		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			DisableAllCameras();
			cameraGameobjects[1].SetActive(true);
			// The Animation on the object or its children is played if present; Animation.Play
			// with no default clip plays nothing, so the Animator state "TrailerCam1" is played
			// instead. Without an Animation component the Animator fallback is not reached.
			if (cameraGameobjects[1].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[1].GetComponentInChildren<Animation>().Play();

				if (cameraGameobjects[1].GetComponentInChildren<Animation>().clip == null)
				{
					cameraGameobjects[1].GetComponentInChildren<Animator>().Play("TrailerCam1");
				}
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[1]);
        }


		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			DisableAllCameras();
			cameraGameobjects[2].SetActive(true);
			if (cameraGameobjects[2].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[2].GetComponentInChildren<Animation>().Play();

				if (cameraGameobjects[2].GetComponentInChildren<Animation>().clip == null)
				{
					cameraGameobjects[2].GetComponentInChildren<Animator>().Play("TrailerCam2");
				}
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[2]);
        }

		// Keys 3 to 9 only play the Animation component, with no Animator fallback; each still
		// needs a camera in _cameras at its index.
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			DisableAllCameras();
			cameraGameobjects[3].SetActive(true);
			if (cameraGameobjects[3].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[3].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[3]);
        }

		if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			DisableAllCameras();
			cameraGameobjects[4].SetActive(true);
			if (cameraGameobjects[4].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[4].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[4]);
        }

		if (Input.GetKeyDown(KeyCode.Alpha5))
		{
			DisableAllCameras();
			cameraGameobjects[5].SetActive(true);
			if (cameraGameobjects[5].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[5].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[5]);
        }

		if (Input.GetKeyDown(KeyCode.Alpha6))
		{
			DisableAllCameras();
			cameraGameobjects[6].SetActive(true);
			if (cameraGameobjects[6].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[6].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[6]);
        }

		if (Input.GetKeyDown(KeyCode.Alpha7))
		{
			DisableAllCameras();
			cameraGameobjects[7].SetActive(true);
			if (cameraGameobjects[7].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[7].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[7]);
        }

		if (Input.GetKeyDown(KeyCode.Alpha8))
		{
			DisableAllCameras();
			cameraGameobjects[8].SetActive(true);
			if (cameraGameobjects[8].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[8].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[8]);
        }

		if (Input.GetKeyDown(KeyCode.Alpha9))
		{
			DisableAllCameras();
			cameraGameobjects[9].SetActive(true);
			if (cameraGameobjects[9].GetComponentInChildren<Animation>())
			{
				cameraGameobjects[9].GetComponentInChildren<Animation>().Play();
			}

            battleCamera.EnableTrailerCam();
            creatureBattleInput.EnableTrailerCameraInput(_cameras[9]);
        }
	}

	/// <summary>
	/// Deactivates trailer objects 1 onward; it also resolves creatureBattleInput if Start has not,
	/// since every Update branch calls this before using that reference.
	/// </summary>
	void DisableAllCameras()
	{
        if (creatureBattleInput == null)
        {
            creatureBattleInput = FindObjectOfType<CreatureBattleInput>();
        }

        for (int i = 1; i < cameraGameobjects.Length; i++)
		{
			cameraGameobjects[i].SetActive(false);
		}
	}
}
