/*
 * Renders the creature customiser through a dedicated camera into a 512×512 texture and saves it
 * as a JPG under persistentDataPath/CreatureImages. Start writes placeholder files for the player
 * slots Creature_0..99 and the AI slots AICreature_0..2 that do not yet exist. Each TakeScreenShot
 * method starts TakeAScreenshot as the Job in capturing, plus a coroutine that polls
 * capturing.running and then writes _tempScreenShot to disk. The player variant also sets the
 * creature's icon and can save player info.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CreatureScreenshot : MonoBehaviour {

	public CBLManager cblManager;

	public string currentCreatureName;

	private RenderTexture _renderTexture;

	public Camera screenshotCamera;

	public GameObject creatureCustomiser;
	public GameObject targetPosition;
	public GameObject screenshotBackground;

	public Texture2D temp;

	private Texture2D _tempScreenShot;
	public Texture2D TempScreenshot
	{
		get {return _tempScreenShot;}
		set {_tempScreenShot = value;}
	}

	public Job capturing;

	void Awake()
	{
		cblManager = GameObject.FindObjectOfType<CBLManager>();
	}

	void Start ()
	{
		// This 2×2 texture only supplies the placeholder JPG bytes.
		temp = new Texture2D(2, 2);
		// 512×512 matches the ReadPixels rectangle; 16 is the depth-buffer bit count.
		_renderTexture = new RenderTexture(512, 512, 16);
		_tempScreenShot = new Texture2D(512, 512, TextureFormat.RGB24, false);
		if(!Directory.Exists(Application.persistentDataPath + "/CreatureImages"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/CreatureImages");
		}
		// Only missing files are written, so existing screenshots survive a restart.
		for(int i = 0; i < 100; i ++)
		{
			if(!File.Exists(Application.persistentDataPath + "/CreatureImages/Creature_" + i + ".jpg"))
			{
				File.WriteAllBytes(Application.persistentDataPath + "/CreatureImages/Creature_" + i + ".jpg", temp.EncodeToJPG());
			}
		}
		for(int i = 0; i < 3; i ++)
		{
			if(!File.Exists(Application.persistentDataPath + "/CreatureImages/AICreature_" + i + ".jpg"))
			{
				File.WriteAllBytes(Application.persistentDataPath + "/CreatureImages/AICreature_" + i + ".jpg", temp.EncodeToJPG());
			}
		}
	}

	void SetBackground()
	{
	}

	IEnumerator TakeAScreenshot()
	{
		bool creatureHidden = false;
		// Records whether the customiser was inactive, so it can be switched off again after
		// capture.
		if(!creatureCustomiser.activeSelf)
		{
			creatureHidden = true;
			creatureCustomiser.SetActive(true);
		}

		AttachmentCustomiser attachments = creatureCustomiser.GetComponent<AttachmentCustomiser>();

		// Each attachment slot may be empty, so every animator toggle is null-checked, here and
		// when re-enabling.
		if(attachments.attachedEyes != null)
		{
			attachments.attachedEyes.SetAnimatorEnabled(false);
		}
		if(attachments.attachedEars != null)
		{
			attachments.attachedEars.SetAnimatorEnabled(false);
		}
		if(attachments.attachedNose != null)
		{
			attachments.attachedNose.SetAnimatorEnabled(false);
		}
		if(attachments.attachedMouth != null)
		{
			attachments.attachedMouth.SetAnimatorEnabled(false);
		}
		if(attachments.attachedArms != null)
		{
			attachments.attachedArms.SetAnimatorEnabled(false);
		}
		if(attachments.attachedLegs != null)
		{
			attachments.attachedLegs.SetAnimatorEnabled(false);
		}
		if(attachments.attachedBack != null)
		{
			attachments.attachedBack.SetAnimatorEnabled(false);
		}
		if(attachments.attachedTail != null)
		{
			attachments.attachedTail.SetAnimatorEnabled(false);
		}

		screenshotCamera.transform.position = targetPosition.transform.position;

		yield return new WaitForEndOfFrame();
		screenshotCamera.enabled = true;
		screenshotBackground.SetActive(true);
		screenshotCamera.targetTexture = _renderTexture;
		screenshotCamera.Render();
		// ReadPixels copies from whichever RenderTexture is active, so this assignment must come
		// before it.
		RenderTexture.active = _renderTexture;
		// A fresh texture each capture means an icon assigned from an earlier capture still refers
		// to its own texture object.
		_tempScreenShot = new Texture2D(512, 512, TextureFormat.RGB24, false);
		_tempScreenShot.ReadPixels(new Rect(0,0,512,512),0,0);
		_tempScreenShot.Apply();
		screenshotCamera.enabled = false;
		screenshotBackground.SetActive(false);

		if(attachments.attachedEyes != null)
		{
			attachments.attachedEyes.SetAnimatorEnabled(true);
		}
		if(attachments.attachedEars != null)
		{
			attachments.attachedEars.SetAnimatorEnabled(true);
		}
		if(attachments.attachedNose != null)
		{
			attachments.attachedNose.SetAnimatorEnabled(true);
		}
		if(attachments.attachedMouth != null)
		{
			attachments.attachedMouth.SetAnimatorEnabled(true);
		}
		if(attachments.attachedArms != null)
		{
			attachments.attachedArms.SetAnimatorEnabled(true);
		}
		if(attachments.attachedLegs != null)
		{
			attachments.attachedLegs.SetAnimatorEnabled(true);
		}
		if(attachments.attachedBack != null)
		{
			attachments.attachedBack.SetAnimatorEnabled(true);
		}
		if(attachments.attachedTail != null)
		{
			attachments.attachedTail.SetAnimatorEnabled(true);
		}
		
		if(creatureHidden)
		{
			creatureCustomiser.SetActive(false);
		}
	}

	public void TakeScreenShotPlayerCreature(bool save)
	{
		capturing = new Job(TakeAScreenshot());
		StartCoroutine(WaitAndSavePlayerScreenshot(save));
	}

	IEnumerator WaitAndSavePlayerScreenshot(bool save)
	{
		// The file write waits until the Job reports it is no longer running, so _tempScreenShot
		// holds the new capture.
		while(capturing.running)
		{
			yield return null;
		}
		if(!Directory.Exists(Application.persistentDataPath + "/CreatureImages"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/CreatureImages");
		}
		// Overwrites the slot for currentCreatureID, replacing its placeholder from Start.
		File.WriteAllBytes(Application.persistentDataPath + "/CreatureImages/Creature_" + cblManager.playerInfo.currentCreatureID + ".jpg", _tempScreenShot.EncodeToJPG());
		cblManager.playerInfo.playerCreatures[cblManager.playerInfo.currentCreatureID].icon = _tempScreenShot;
		if(save)
		{
			cblManager.playerInfo.EncryptedXmlSave();
		}
		// The log appears only in debug builds.
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("Creature Appearence Saved!");
		}
	}

	public void TakeScreenShotAI(int aiNumber)
	{
		capturing = new Job(TakeAScreenshot());
		StartCoroutine(WaitAndSaveAIScreenshot(aiNumber));
	}
	
	IEnumerator WaitAndSaveAIScreenshot(int aiNumber)
	{
		while(capturing.running)
		{
			yield return null;
		}
		if(!Directory.Exists(Application.persistentDataPath + "/CreatureImages"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/CreatureImages");
		}
		// Start creates placeholders for aiNumber 0 to 2 only; other numbers create new files.
		File.WriteAllBytes(Application.persistentDataPath + "/CreatureImages/AICreature_" + aiNumber + ".jpg", _tempScreenShot.EncodeToJPG());
	}
}
