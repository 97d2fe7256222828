using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Google2u;

/// <summary>
/// Builds the per-type attachment lists from the google2u tables at Start. For each table row it
/// finds the prefab with the matching type-specific ID, copies that row's data onto its Attachment
/// and registers the price. Must sit under an object with a CBLManager, since Awake reads
/// transform.parent.
/// </summary>
public class AttachmentDatabase : MonoBehaviour
{
	private CBLManager _cblManager;

	/// <summary>
	/// Public so they show in the Inspector, but Awake always overwrites them with the components
	/// found on the CBL Manager's google2u database object.
	/// </summary>
	public Arms armsDatabase;
	public Backs backsDatabase;
	public Ears earsDatabase;
	public Eyes eyesDatabase;
	public Legs legsDatabase;
	public Mouths mouthsDatabase;
	public Noses nosesDatabase;
	public Tails tailsDatabase;

	/// <summary>
	/// Each Initialise method replaces these prefab lists with new ones in table row order. Prefabs
	/// with no matching row are dropped. The *Attachments lists are appended to, never cleared.
	/// </summary>
	public List<GameObject> armPrefabs;
	public List<Attachment> armAttachments;
	public List<GameObject> backPrefabs;
	public List<Attachment> backAttachments;
	public List<GameObject> earPrefabs;
	public List<Attachment> earAttachments;
	public List<GameObject> eyePrefabs;
	public List<Attachment> eyeAttachments;
	public List<GameObject> legPrefabs;
	public List<Attachment> legAttachments;
	public List<GameObject> mouthPrefabs;
	public List<Attachment> mouthAttachments;
	public List<GameObject> nosePrefabs;
	public List<Attachment> noseAttachments;
	public List<GameObject> tailPrefabs;
	public List<Attachment> tailAttachments;

	/// <summary>
	/// Scratch reference shared by every Initialise method; ClearInitialiseLists resets it to null.
	/// </summary>
	private Attachment _attachment;

	/// <summary>
	/// Scratch lists. Index i of _initiliseGOids is the type-specific ID from row ID_i, and
	/// _initiliaseGOs holds the matched prefabs in row order. Both must be empty when an Initialise
	/// method starts.
	/// </summary>
	private List<int> _initiliseGOids;
	private List<GameObject> _initiliaseGOs;

	// Use this for initialization
	void Awake()
	{
		// Cache the CBL Manager
		_cblManager = transform.parent.GetComponent<CBLManager>();

		// Feed the google2u databases to their corresponding variables
		armsDatabase = _cblManager.google2uDatabase.GetComponent<Arms>();
		backsDatabase = _cblManager.google2uDatabase.GetComponent<Backs>();
		earsDatabase = _cblManager.google2uDatabase.GetComponent<Ears>();
		eyesDatabase = _cblManager.google2uDatabase.GetComponent<Eyes>();
		legsDatabase = _cblManager.google2uDatabase.GetComponent<Legs>();
		mouthsDatabase = _cblManager.google2uDatabase.GetComponent<Mouths>();
		nosesDatabase = _cblManager.google2uDatabase.GetComponent<Noses>();
		tailsDatabase = _cblManager.google2uDatabase.GetComponent<Tails>();
	}

	// Use this for initialization
	void Start()
	{
		// Runs in Start rather than Awake, so the tables' own Awake (Arms adds its rows there) has
		// filled them before they are read.
		InitialiseAttachments();
	}

	/// <summary>
	/// The scratch lists are created once here and emptied again at the end of each per-type
	/// method.
	/// </summary>
	private void InitialiseAttachments()
	{
		// Initiliase the initialise GOs
		_initiliseGOids = new List<int>();
		_initiliaseGOs = new List<GameObject>();

		// Initialise all the creature attachments
		InitialiseArms();
		// Each call relies on the previous one having cleared the scratch lists; the first relies
		// on them having just been created.
		InitialiseBacks();
		InitialiseEars();
		InitialiseEyes();
		InitialiseLegs();
		InitialiseMouths();
		InitialiseNoses();
		InitialiseTails();
	}

	/// <summary>
	/// Reorders armPrefabs to follow the arms table and fills armAttachments with the same order.
	/// Expects the table to hold rows ID_0 to ID_(n-1) for n prefabs, and every prefab to carry an
	/// Attachment, since the filter reads it unchecked.
	/// </summary>
	private void InitialiseArms()
	{
		for(int a = 0 ; a < armPrefabs.Count ; a++)
    	{
			// Collected first so that the ID for row i sits at index i of _initiliseGOids.
			_initiliseGOids.Add(armsDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	// Row i picks its prefab by ID, not by position. If row ID_0 holds ID 3 and the prefab
    	// with ID 3 is fifth in the Inspector list, it becomes first.
    	for(int i = 0 ; i < armPrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _armPrefabs = armPrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			// Any() and FirstOrDefault() run the query at once, while i still holds this row's
			// index. A query kept for later would read the loop's final i instead. With no
			// matching prefab the row is skipped and the rebuilt list gets shorter.
			if(_armPrefabs.Any())
    		{
				// If several prefabs share the ID, only the first one is used. If two rows share
				// an ID, the same prefab is added twice.
				_initiliaseGOs.Add(_armPrefabs.FirstOrDefault());

				// Set the Arm Attachment data for each Arm object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			// The game order is the row index, not the position in the rebuilt list, so a
	    			// skipped row leaves a gap in the numbering.
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = armsDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = armsDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = armsDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = armsDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = armsDatabase.GetRow("ID_" + i)._Set_Name;
	    			// The table's number is cast straight to SkillEffectType, so the values in the
	    			// sheet must match the enum's values.
	    			_attachment.creatureType = (SkillEffectType)armsDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = armsDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = armsDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = armsDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = armsDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = armsDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = armsDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = armsDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = armsDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = armsDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.ArmAttachment, _attachment.attachmentName, armsDatabase.GetRow("ID_" + i)._Price);

					// Appended in row order, after anything already in the list.
					armAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	armPrefabs = new List<GameObject>();
    	// Copied item by item because _initiliaseGOs is cleared straight after. Assigning that
    	// list itself would leave armPrefabs empty.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		armPrefabs.Add(_initiliaseGOs[a]);
    	}

    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for backPrefabs, using backsDatabase and pricing as
	/// BackAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseBacks()
	{
		for(int a = 0 ; a < backPrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(backsDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < backPrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _backPrefabs = backPrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_backPrefabs.Any())
    		{
				_initiliaseGOs.Add(_backPrefabs.FirstOrDefault());

				// Set the Back Attachment data for each Back object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = backsDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = backsDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = backsDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = backsDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = backsDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)backsDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = backsDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = backsDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = backsDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = backsDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = backsDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = backsDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = backsDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = backsDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = backsDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.BackAttachment, _attachment.attachmentName, backsDatabase.GetRow("ID_" + i)._Price);

					backAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	backPrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		backPrefabs.Add(_initiliaseGOs[a]);
    	}

    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for earPrefabs, using earsDatabase and pricing as
	/// EarAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseEars()
	{
		for(int a = 0 ; a < earPrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(earsDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < earPrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _earPrefabs = earPrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_earPrefabs.Any())
    		{
				_initiliaseGOs.Add(_earPrefabs.FirstOrDefault());

				// Set the Ear Attachment data for each Ear object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = earsDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = earsDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = earsDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = earsDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = earsDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)earsDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = earsDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = earsDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = earsDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = earsDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = earsDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = earsDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = earsDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = earsDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = earsDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.EarAttachment, _attachment.attachmentName, earsDatabase.GetRow("ID_" + i)._Price);

					earAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	earPrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		earPrefabs.Add(_initiliaseGOs[a]);
    	}

    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for eyePrefabs, using eyesDatabase and pricing as
	/// EyeAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseEyes()
	{
		for(int a = 0 ; a < eyePrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(eyesDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < eyePrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _eyePrefabs = eyePrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_eyePrefabs.Any())
    		{
				_initiliaseGOs.Add(_eyePrefabs.FirstOrDefault());

				// Set the Eye Attachment data for each Eye object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = eyesDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = eyesDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = eyesDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = eyesDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = eyesDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)eyesDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = eyesDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = eyesDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = eyesDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = eyesDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = eyesDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = eyesDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = eyesDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = eyesDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = eyesDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.EyeAttachment, _attachment.attachmentName, eyesDatabase.GetRow("ID_" + i)._Price);

					eyeAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	eyePrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		eyePrefabs.Add(_initiliaseGOs[a]);
    	}

    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for legPrefabs, using legsDatabase and pricing as
	/// LegAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseLegs()
	{
		for(int a = 0 ; a < legPrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(legsDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < legPrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _legPrefabs = legPrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_legPrefabs.Any())
    		{
				_initiliaseGOs.Add(_legPrefabs.FirstOrDefault());

				// Set the Leg Attachment data for each Leg object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = legsDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = legsDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = legsDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = legsDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = legsDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)legsDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = legsDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = legsDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = legsDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = legsDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = legsDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = legsDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = legsDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = legsDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = legsDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.LegAttachment, _attachment.attachmentName, legsDatabase.GetRow("ID_" + i)._Price);

					legAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	legPrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		legPrefabs.Add(_initiliaseGOs[a]);
    	}
		
    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for mouthPrefabs, using mouthsDatabase and pricing as
	/// MouthAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseMouths()
	{
		for(int a = 0 ; a < mouthPrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(mouthsDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < mouthPrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _mouthPrefabs = mouthPrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_mouthPrefabs.Any())
    		{
				_initiliaseGOs.Add(_mouthPrefabs.FirstOrDefault());

				// Set the Mouth Attachment data for each Mouth object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = mouthsDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = mouthsDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = mouthsDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = mouthsDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = mouthsDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)mouthsDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = mouthsDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = mouthsDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = mouthsDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = mouthsDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = mouthsDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = mouthsDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = mouthsDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = mouthsDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = mouthsDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.MouthAttachment, _attachment.attachmentName, mouthsDatabase.GetRow("ID_" + i)._Price);

					mouthAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	mouthPrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		mouthPrefabs.Add(_initiliaseGOs[a]);
    	}

    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for nosePrefabs, using nosesDatabase and pricing as
	/// NoseAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseNoses()
	{
		for(int a = 0 ; a < nosePrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(nosesDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < nosePrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _nosePrefabs = nosePrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_nosePrefabs.Any())
    		{
				_initiliaseGOs.Add(_nosePrefabs.FirstOrDefault());

				// Set the Nose Attachment data for each Nose object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = nosesDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = nosesDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = nosesDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = nosesDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = nosesDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)nosesDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = nosesDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = nosesDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = nosesDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = nosesDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = nosesDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = nosesDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = nosesDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = nosesDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = nosesDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.NoseAttachment, _attachment.attachmentName, nosesDatabase.GetRow("ID_" + i)._Price);

					noseAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	nosePrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		nosePrefabs.Add(_initiliaseGOs[a]);
    	}
		
    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

	/// <summary>
	/// Same steps as InitialiseArms, for tailPrefabs, using tailsDatabase and pricing as
	/// TailAttachment. Needs a row per prefab and an Attachment on every prefab.
	/// </summary>
	private void InitialiseTails()
	{
		for(int a = 0 ; a < tailPrefabs.Count ; a++)
    	{
			_initiliseGOids.Add(tailsDatabase.GetRow("ID_" + a)._AttachmentID_TypeSpecific);
    	}

    	for(int i = 0 ; i < tailPrefabs.Count ; i++)
    	{
    		// Get the specific prefab
			var _tailPrefabs = tailPrefabs.Where(go => go.GetComponent<Attachment>().attachmentID_TypeSpecific == _initiliseGOids[i]);
			if(_tailPrefabs.Any())
    		{
				_initiliaseGOs.Add(_tailPrefabs.FirstOrDefault());

				// Set the Tail Attachment data for each Tail object in the prefab database
				_attachment = _initiliaseGOs[_initiliaseGOs.Count - 1].GetComponent<Attachment>();
	    		if(_attachment)
	    		{
	    			_attachment.attachmentID_GameOrder = i;
					_attachment.attachmentName = tailsDatabase.GetRow("ID_" + i)._Attachment_Name;
	    			_attachment.isNew = tailsDatabase.GetRow("ID_" + i)._New;
	    			_attachment.enabledInCBL = tailsDatabase.GetRow("ID_" + i)._Enabled;
					_attachment.set = tailsDatabase.GetRow("ID_" + i)._Set;
					_attachment.setName = tailsDatabase.GetRow("ID_" + i)._Set_Name;
	    			_attachment.creatureType = (SkillEffectType)tailsDatabase.GetRow("ID_" + i)._Creature_Type;
	    			_attachment.battleStats.energy = tailsDatabase.GetRow("ID_" + i)._Energy_Boost;
					_attachment.battleStats.attackPower = tailsDatabase.GetRow("ID_" + i)._Attack_Power_Boost;
					_attachment.battleStats.defencePower = tailsDatabase.GetRow("ID_" + i)._Defence_Power_Boost;
					_attachment.battleStats.movementSpeed = tailsDatabase.GetRow("ID_" + i)._Speed_Boost;
					_attachment.battleStats.movementAcceleration = tailsDatabase.GetRow("ID_" + i)._Acceleration_Boost;
					_attachment.battleStats.agilityRate = tailsDatabase.GetRow("ID_" + i)._Agilty_Rate_Boost;
					_attachment.battleStats.cooldownRate = tailsDatabase.GetRow("ID_" + i)._Cooldown_Rate_Boost;
					_attachment.uI_Description_1 = tailsDatabase.GetRow("ID_" + i)._UI_Description_1;
					_attachment.uI_Description_2 = tailsDatabase.GetRow("ID_" + i)._UI_Description_2;

					// Set the purchase database for this prefab
					_cblManager.purchaseDatabase.SetAttachmentPrice(PurchaseableType.TailAttachment, _attachment.attachmentName, tailsDatabase.GetRow("ID_" + i)._Price);

					tailAttachments.Add(_attachment);
	    		}
    		}
    	}

    	// Reassign the values to the prefab database, and make sure the list is in order by the Type Specific ID
    	tailPrefabs = new List<GameObject>();
    	// Copied because the scratch list is cleared next.
    	for(int a = 0 ; a < _initiliaseGOs.Count ; a++)
    	{
    		tailPrefabs.Add(_initiliaseGOs[a]);
    	}

    	// Clear each of the initiliase lists
    	ClearInitialiseLists();
    }

    /// <summary>
    /// Clear() keeps the same list objects, so the next per-type method reuses them. The prefab
    /// lists already hold their own copies at this point.
    /// </summary>
    private void ClearInitialiseLists()
    {
    	// Clear the initialise lists and the attachment
		_initiliseGOids.Clear();
		_initiliaseGOs.Clear();
		_attachment = null;

    }
}
