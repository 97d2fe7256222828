/*
 * Builds and edits the eight attachment slots (eyes, ears, nose, mouth, arms, legs, back, tail) on
 * the shape this component sits on. It works from the selections, scales, depths, colour indices
 * and probe offsets held in a shared CreatureFeatures object. Most edits change features or shift
 * a probe, then call OnChangeAttachment. That call clears and respawns attachments by index,
 * scales them, raycasts from each probe toward the creature's centre to find surface points and
 * facing, places them there, then colours, boosts and re-skins. Saving copies probe offsets into
 * features and features into a CreatureInfo; loading reverses this and raises onLoadComplete.
 */
using UnityEngine;

/// <summary>
/// Expects sibling ColourDatabase, CreatureSkinDatabase, BlendShapeCollider and Renderer components
/// on the same GameObject, fetched in Awake and Start and used without null checks. Most methods
/// read the fifteen probe fields and eight attachment fields unguarded, so they must be filled
/// before OnChangeAttachment runs.
/// </summary>
public class AttachmentCustomiser : MonoBehaviour {
    // Owner Objects
    public MainLabController_v2 mainLabController;
    /// <summary>
    /// Prefab and metadata source indexed by the features.selected* values. It is set in Start from
    /// mainLabController, lazily in AddAttachments, or by LoadFeatures when it is still null.
    /// </summary>
    private AttachmentDatabase _attachmentDatabase;

    // Scene Behaviour
    public bool spliceOmatic;
    /// <summary>
    /// Shader _Boost values written by BoostAttachments: the first goes to the creature's own
    /// material, the second to every non-null attachment. BoostAttachments applies them on every
    /// rebuild whether or not spliceOmatic is set.
    /// </summary>
    public float spliceOmaticCreatureMaterialBoost;
    public float spliceOmaticAttachmentMaterialBoost;
    /// <summary>
    /// Found in Awake only when spliceOmatic is true; otherwise it must be assigned in the
    /// Inspector, since CreatureNewCreature and RevertFeatures dereference it.
    /// </summary>
    public PlayerInfo playerInfo;
    /// <summary>
    /// Chooses TrashMan spawn/despawn over Instantiate/Destroy in AddAttachments and
    /// ClearAttachments, and enables bin setup in Start. It should not change between an Add and
    /// the following Clear, because objects are released by whichever path the flag selects at that
    /// moment.
    /// </summary>
    public bool pooling;
    /// <summary>
    /// When false, the random pick loops keep redrawing until an index whose entry is flagged
    /// enabledInCBL comes up.
    /// </summary>
    public bool previewNewAttachments; //is true, will use all attachments regardless of whether or not they are in the CBL

    // Raycast Points
    public Vector3 leftEyePosition;
    /// <summary>
    /// World-space hit points written by FindAttachmentPoints and read by PositionAttachments. When
    /// a ray misses, the previous value is kept, so the attachment stays at its last hit point.
    /// </summary>
    public Vector3 centreEyePosition;
    public Vector3 rightEyePosition;
    public Vector3 leftEarPosition;
    public Vector3 centreEarPosition;
    public Vector3 rightEarPosition;
    public Vector3 nosePosition;
    public Vector3 mouthPosition;
    public Vector3 leftArmPosition;
    public Vector3 rightArmPosition;
    public Vector3 leftLegPosition;
    public Vector3 centreLegPosition;
    public Vector3 rightLegPosition;
    public Vector3 backPosition;
    public Vector3 tailPosition;

    // Attachments
    public Attachment attachedEyes;
    /// <summary>
    /// Live attachment instances, replaced on every AddAttachments. Single types use
    /// singleTransform and Double types use leftTransform and rightTransform. Nose, mouth, back and
    /// tail are always handled through singleTransform and arms always through both sides, whatever
    /// their type.
    /// </summary>
    public Attachment attachedEars;
    public Attachment attachedNose;
    public Attachment attachedMouth;
    public Attachment attachedArms;
    public Attachment attachedLegs;
    public Attachment attachedBack;
    public Attachment attachedTail;

    // Raycast Point Objects
    public AttachmentRaycastPoint leftEyeRaycast;
    /// <summary>
    /// Movable probes that the rays start from. Each is rotated in RotateRaycastPoints and reset or
    /// shifted by customisation, and its xyPos is what gets saved.
    /// </summary>
    public AttachmentRaycastPoint centreEyeRaycast;
    public AttachmentRaycastPoint rightEyeRaycast;
    public AttachmentRaycastPoint leftEarRaycast;
    public AttachmentRaycastPoint centreEarRaycast;
    public AttachmentRaycastPoint rightEarRaycast;
    public AttachmentRaycastPoint noseRaycast;
    public AttachmentRaycastPoint mouthRaycast;
    public AttachmentRaycastPoint leftArmRaycast;
    public AttachmentRaycastPoint rightArmRaycast;
    public AttachmentRaycastPoint leftLegRaycast;
    public AttachmentRaycastPoint centreLegRaycast;
    public AttachmentRaycastPoint rightLegRaycast;
    public AttachmentRaycastPoint backRaycast;
    public AttachmentRaycastPoint tailRaycast;

    //Creature Features
    public CreatureFeatures features;

    // AttachmentDatabases
    public ColourDatabase colourDatabase;
    /// <summary>
    /// Values index colourDatabase.colours, so that array needs more than 79 entries. The 28 values
    /// are all distinct, so the do-while in ColourNewCreature ends once a different entry is drawn.
    /// </summary>
    private int[] _starterColours = {2,4,7,9,12,14,17,19,22,24,28,30,32,43,38,40,44,48,50,53,55,59,60,62,64,68,77,79}; //hardcoded colours for starter creature, these colours need to be visually different from the starter species colours of purple and green

    /// <summary>
    /// Skin textures indexed by features.selectedSkin in UpdateSkin and RandomiseSkin.
    /// </summary>
    private CreatureSkinDatabase _skinDatabase;
    /// <summary>
    /// Its meshCollider is enabled only while OnChangeAttachment runs. Physics.Raycast ignores
    /// disabled colliders, so this is the window in which the probes' rays can hit the shape.
    /// </summary>
    private BlendShapeCollider blendShapeCollider;

    // Grab Animation -- currently not utilised
    public bool rotate;
    public bool newWay;

    // Delegates
    public delegate void LoadAction();
    /// <summary>
    /// Static, so one subscription hears loads from every customiser. It is raised at the end of
    /// LoadFeatures, after attachments have been rebuilt, and skipped when nobody has subscribed.
    /// </summary>
    public static event LoadAction onLoadComplete;

    /// <summary>
    /// Runs before Start and before any other component's Start, so the cached components and
    /// features are ready for later callers.
    /// </summary>
    void Awake () {
        if(spliceOmatic)
            playerInfo = FindObjectOfType<PlayerInfo> ();
        // Replaces the Inspector value with a new CreatureFeatures constructed from it, so this
        // component edits the object created here.
        features = new CreatureFeatures (features);
        colourDatabase = GetComponent<ColourDatabase> ();
        _skinDatabase = GetComponent<CreatureSkinDatabase> ();
        blendShapeCollider = GetComponent<BlendShapeCollider> ();

        // Probe directions are taken from the creature's rotation at wake time;
        // GetRaycastPointsFromSave re-applies them before each load.
        RotateRaycastPoints ();
    }

    /// <summary>
    /// Start runs after every Awake, so mainLabController's database is read here. PoolAttachments
    /// reads that database, so with pooling on, mainLabController must be set.
    /// </summary>
    void Start () {
        if(mainLabController != null)
            _attachmentDatabase = mainLabController.cblManager.attachmentDatabase;

        if (pooling)
            PoolAttachments ();

        // Assigns a new material copied from the current one, so the colour, skin and boost writes
        // made later change only this creature's renderer.
        GetComponent<Renderer>().material = new Material (GetComponent<Renderer>().material);
    }

    #region NEW_CREATURE_FUNCTIONS

    /// <summary>
    /// Seeds a brand-new creature. It registers a CreatureInfo with playerInfo, picks starter
    /// colours, sets default selections, scales, depths and skin, rebuilds the attachments, unlocks
    /// starter items and rolls eight starter skills. Needs playerInfo and mainLabController set.
    /// Features must be filled before ResetAttachmentPositions, because that call runs
    /// OnChangeAttachment, which spawns prefabs by the selected indices.
    /// </summary>
    public void CreatureNewCreature () {
        gameObject.SetActive (true);

        if(Debug.isDebugBuild)
            Debug.Log ("New Creature Creatured");

        GetComponent<ShapeCustomiser> ().ResetShape ();

        CreatureInfo newCreatureInfo = new CreatureInfo ();
        // The index is the count before the Add, so it names the slot the new entry lands in. With
        // 3 creatures stored, the new one gets index 3 and becomes playerCreatures[3].
        newCreatureInfo.creatureIndex = playerInfo.playerCreatures.Count; 
        playerInfo.playerCreatures.Add (newCreatureInfo); //adding the new creature to the player's creature library, saved with the rest of the existing CBL

        // Writes starter colour indices into features only; they reach the materials when
        // OnChangeAttachment runs its colouring inside ResetAttachmentPositions.
        ColourNewCreature ();

        features.selectedSkin = 0;
        // Tiling of 2.5 on both axes with zero offset goes with skin index 0; UpdateSkin pushes
        // these to the _Mask texture.
        features.skinTiling = new Vector2 (2.5f, 2.5f);
        features.skinOffset = Vector2.zero;

        features.selectedEyes = 2; // cartoony google eyes
        features.selectedEars = 0; // attachment index of 0 means no attachment is selected at all
        features.selectedNose = 0;
        features.selectedMouth = 0;
        features.selectedArms = 0;
        features.selectedLegs = 0;
        features.selectedBack = 0;
        features.selectedTail = 0;

        features.eyesScale = 1f; // these default values are the default max scale for all attachments (or the values are unused, if there is no attachment at index)
        features.earsScale = 1f; 
        features.noseScale = 1f;
        features.mouthScale = 1f;
        features.armsScale = 1f;
        features.legsScale = 1f;
        features.backScale = 1f;
        features.tailScale = 1f;

        // depth is used to control the depth of an attachment on the instantiated shape prefab
        // depending on attachment data, these may need to be adjusted
        features.eyesDepth = 0f; 
        features.earsDepth = 0f;
        features.noseDepth = 0f;
        features.mouthDepth = 0f;
        features.armsDepth = 0f;
        features.legsDepth = 0f;
        features.backDepth = 0f;
        features.tailDepth = 0f;

        // Resets all fifteen probes and runs OnChangeAttachment, which is where the selections,
        // scales and depths set above first take visible effect.
        ResetAttachmentPositions ();

        // apply new colours
        ColourAttachments ();

        UpdateSkin ();

        // Only shapes 0 to 4 are checked with Contains, so repeated calls don't add them twice.
        // The pattern and attachment unlocks below are added without such a check.
        int[] starterShapes = { 0, 1, 2, 3, 4 };
        for(int i = 0; i < starterShapes.Length; i++) {
            if(playerInfo.unlockedItemData.shapes.Contains (starterShapes[i]) == false) {
                playerInfo.unlockedItemData.shapes.Add (starterShapes[i]);
            }
        }

        // pattern index of 0 is fully opaque, which we want the new Creature to have
        playerInfo.unlockedItemData.patterns.Add (0);

        // Eyes
        playerInfo.unlockedItemData.eyeAttachments.Add (2);
        // Ears and every slot after them unlock only index 0, the selection given to them above;
        // eyes alone unlock index 2.
        playerInfo.unlockedItemData.earAttachments.Add (0);

        // Nose
        playerInfo.unlockedItemData.noseAttachments.Add (0);

        // Mouth
        playerInfo.unlockedItemData.mouthAttachments.Add (0);

        // Arms
        playerInfo.unlockedItemData.armAttachments.Add (0);

        // Legs
        playerInfo.unlockedItemData.legAttachments.Add (0);

        // Back
        playerInfo.unlockedItemData.backAttachments.Add (0);

        // Tail
        playerInfo.unlockedItemData.tailAttachments.Add (0);

        // give the creature skills to start with, 8 of them, one from each medium
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[0] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Melee);
        // Slots 0 to 7 map to melee, projectile, area of effect, shield, wall, evade, buff and
        // debuff, in that order. starterSkillIndices must already hold at least eight entries for
        // these writes.
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[1] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Projectile);
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[2] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.AreaOfEffect);
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[3] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Shield);
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[4] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Wall);
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[5] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Evade);
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[6] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Buff);
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].starterSkillIndices[7] = mainLabController.cblManager.skillDatabase.GetRandomSkillIndexFromMedium (SkillMedium.Debuff);

        //make sure their own starter skillset is unlockedItemData
        playerInfo.playerCreatures[newCreatureInfo.creatureIndex].unlockedSkillsData.unlockedSkills.Add (0);

        // Grants 1000 through UpdateXdna only once completedCustomisingTutorial is true; creatures
        // made before that flag is set get nothing.
        if(playerInfo.completedCustomisingTutorial)
            // the player's wallet loves premade creatures
            playerInfo.UpdateXdna (1000);

        // Called last, after the creature is registered and fully built, so the lab controller
        // sees the finished state.
        mainLabController.PlayerCreatureCreated ();
    }
    #endregion

    #region MODIFICATION_FUNCTIONS

    /// <summary>
    /// Applies each slot's scale from features as a uniform vector, comparing only the x component
    /// to skip unchanged transforms. Double-sided slots write the same vector to both sides. There
    /// are no null checks, so all eight attachments must exist; call this after AddAttachments.
    /// </summary>
    public void ScaleAttachments () {
        if(attachedEyes.attachmentType == Attachment.AttachmentType.Double) {
            // Example: eyesScale 1.2 with a left x of 1 writes (1.2, 1.2, 1.2) to both eyes. Only
            // the left eye's current scale is compared, not the right's.
            if(attachedEyes.leftTransform.localScale.x != features.eyesScale) {
                attachedEyes.rightTransform.localScale = 
                    attachedEyes.leftTransform.localScale = new Vector3 (features.eyesScale, features.eyesScale, features.eyesScale);
            }
        }
        else {
            if(attachedEyes.singleTransform.localScale.x != features.eyesScale) {
                attachedEyes.singleTransform.localScale = new Vector3 (features.eyesScale, features.eyesScale, features.eyesScale);
            }
        }

        if(attachedEars.attachmentType == Attachment.AttachmentType.Double) {
            if(attachedEars.leftTransform.localScale.x != features.earsScale) {
                attachedEars.rightTransform.localScale =
                    attachedEars.leftTransform.localScale = new Vector3 (features.earsScale, features.earsScale, features.earsScale);
            }
        }
        else {
            if(attachedEars.singleTransform.localScale.x != features.earsScale) {
                attachedEars.singleTransform.localScale = new Vector3 (features.earsScale, features.earsScale, features.earsScale);
            }
        }

        // Nose, mouth, back and tail are scaled through singleTransform only, whatever their
        // attachmentType.
        if(attachedNose.singleTransform.localScale.x != features.noseScale) {
            attachedNose.singleTransform.localScale = new Vector3 (features.noseScale, features.noseScale, features.noseScale);
        }

        if(attachedMouth.singleTransform.localScale.x != features.mouthScale) {
            attachedMouth.singleTransform.localScale = new Vector3 (features.mouthScale, features.mouthScale, features.mouthScale);
        }

        // Arms are always scaled as a pair, so every arm prefab needs both leftTransform and
        // rightTransform set.
        if(attachedArms.leftTransform.localScale.x != features.armsScale) {
            attachedArms.rightTransform.localScale = attachedArms.leftTransform.localScale = new Vector3 (features.armsScale, features.armsScale, features.armsScale);
        }

        if(attachedLegs.attachmentType == Attachment.AttachmentType.Double) {
            if(attachedLegs.leftTransform.localScale.x != features.legsScale)
                attachedLegs.rightTransform.localScale = attachedLegs.leftTransform.localScale = new Vector3 (features.legsScale, features.legsScale, features.legsScale);
        }
        else {
            if(attachedLegs.singleTransform.localScale.x != features.legsScale)
                attachedLegs.singleTransform.localScale = new Vector3 (features.legsScale, features.legsScale, features.legsScale);
        }

        if(attachedBack.singleTransform.localScale.x != features.backScale) {
            attachedBack.singleTransform.localScale = new Vector3 (features.backScale, features.backScale, features.backScale);
        }

        if(attachedTail.singleTransform.localScale.x != features.tailScale) {
            attachedTail.singleTransform.localScale = new Vector3 (features.tailScale, features.tailScale, features.tailScale);
        }
    }

    /// <summary>
    /// Resets every attachment slot's colour data to AttachmentColours defaults and rebuilds
    /// baseShapeColours from its current value. Nothing reaches the materials until
    /// ColourAttachments runs.
    /// </summary>
    public void InitialiseColours () {
        // shape colours have a sane default at load
        features.baseShapeColours = new AttachmentColours (features.baseShapeColours);

        // create new colour data with default values for all other attachment types
        features.eyeColours = new AttachmentColours ();
        features.earColours = new AttachmentColours ();
        features.noseColours = new AttachmentColours ();
        features.mouthColours = new AttachmentColours ();
        features.armColours = new AttachmentColours ();
        features.legColours = new AttachmentColours ();
        features.backColours = new AttachmentColours ();
        features.tailColours = new AttachmentColours ();
    }

    /// <summary>
    /// Registers one TrashMan recycle bin per prefab across all eight prefab lists, each
    /// preallocating one instance, with a hard limit of one and excess culling on. It runs from
    /// Start only when pooling is on, and reads the _attachmentDatabase set just before it there.
    /// </summary>
    void PoolAttachments () {
        //eyes
        for(int i = 0; i < _attachmentDatabase.eyePrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.eyePrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //ears
        for(int i = 0; i < _attachmentDatabase.earPrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.earPrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //nose
        for(int i = 0; i < _attachmentDatabase.nosePrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.nosePrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //mouth
        for(int i = 0; i < _attachmentDatabase.mouthPrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.mouthPrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //arms
        for(int i = 0; i < _attachmentDatabase.armPrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.armPrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //legs
        for(int i = 0; i < _attachmentDatabase.legPrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.legPrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //back
        for(int i = 0; i < _attachmentDatabase.backPrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.backPrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }

        //tail
        for(int i = 0; i < _attachmentDatabase.tailPrefabs.Count; i++) {
            TrashMan.manageRecycleBin (new TrashManRecycleBin {
                cullExcessPrefabs = true,
                prefab = _attachmentDatabase.tailPrefabs[i],
                instancesToPreallocate = 1,
                hardLimit = 1
            });
        }
    }

    /// <summary>
    /// Releases the current attachment objects, to TrashMan when pooling and with Destroy
    /// otherwise. Each slot is null-checked, so this also works before any attachment exists. The
    /// fields keep pointing at the released objects until AddAttachments overwrites them.
    /// </summary>
    public void ClearAttachments () {
        if(pooling) {
            if(attachedEyes != null)
                TrashMan.despawn (attachedEyes.gameObject);
            if(attachedEars != null)
                TrashMan.despawn (attachedEars.gameObject);
            if(attachedNose != null)
                TrashMan.despawn (attachedNose.gameObject);
            if(attachedMouth != null)
                TrashMan.despawn (attachedMouth.gameObject);
            if(attachedArms != null)
                TrashMan.despawn (attachedArms.gameObject);
            if(attachedLegs != null)
                TrashMan.despawn (attachedLegs.gameObject);
            if(attachedBack != null)
                TrashMan.despawn (attachedBack.gameObject);
            if(attachedTail != null)
                TrashMan.despawn (attachedTail.gameObject);
        }
        else {
            // Destroy takes effect at the end of the frame, so within OnChangeAttachment the old
            // objects still exist while the new ones are spawned and raycast.
            if(attachedEyes != null)
                Destroy (attachedEyes.gameObject);
            if(attachedEars != null)
                Destroy (attachedEars.gameObject);
            if(attachedNose != null)
                Destroy (attachedNose.gameObject);
            if(attachedMouth != null)
                Destroy (attachedMouth.gameObject);
            if(attachedArms != null)
                Destroy (attachedArms.gameObject);
            if(attachedLegs != null)
                Destroy (attachedLegs.gameObject);
            if(attachedBack != null)
                Destroy (attachedBack.gameObject);
            if(attachedTail != null)
                Destroy (attachedTail.gameObject);
        }
    }

    /// <summary>
    /// Spawns one instance per slot from the prefab at the selected index, at the creature's
    /// position and rotation, then parents all eight to this transform. Index 0 still spawns its
    /// prefab, so every slot holds an Attachment afterwards as long as each prefab carries that
    /// component. An index outside its prefab list throws. Call ClearAttachments first, or the old
    /// instances are left in the scene.
    /// </summary>
    public void AddAttachments () {
        // Falls back to the first CBLManager in the scene when neither Start nor LoadFeatures
        // supplied a database.
        if(!_attachmentDatabase)
            _attachmentDatabase = FindObjectOfType<CBLManager> ().attachmentDatabase;

        if(pooling) {
            // TrashMan.spawn hands out an instance from the bin registered for that prefab in
            // PoolAttachments.
            attachedEyes = TrashMan.spawn (_attachmentDatabase.eyePrefabs[features.selectedEyes],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedEars = TrashMan.spawn (_attachmentDatabase.earPrefabs[features.selectedEars],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedNose = TrashMan.spawn (_attachmentDatabase.nosePrefabs[features.selectedNose],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedMouth = TrashMan.spawn (_attachmentDatabase.mouthPrefabs[features.selectedMouth],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedArms = TrashMan.spawn (_attachmentDatabase.armPrefabs[features.selectedArms],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedLegs = TrashMan.spawn (_attachmentDatabase.legPrefabs[features.selectedLegs],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedBack = TrashMan.spawn (_attachmentDatabase.backPrefabs[features.selectedBack],
                transform.position, transform.rotation).GetComponent<Attachment> ();

            attachedTail = TrashMan.spawn (_attachmentDatabase.tailPrefabs[features.selectedTail],
                transform.position, transform.rotation).GetComponent<Attachment> ();
        }
        else {
            if(attachedEyes != null) {
                attachedEyes = null;
            }
            // Add Eyes
            attachedEyes = ((GameObject)Instantiate (_attachmentDatabase.eyePrefabs[features.selectedEyes],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedEars != null) {
                attachedEars = null;
            }
            // Add Ears
            attachedEars = ((GameObject)Instantiate (_attachmentDatabase.earPrefabs[features.selectedEars],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedNose != null) {
                attachedNose = null;
            }
            // Add Nose
            attachedNose = ((GameObject)Instantiate (_attachmentDatabase.nosePrefabs[features.selectedNose],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedMouth != null) {
                attachedMouth = null;
            }
            // Add Mouth
            attachedMouth = ((GameObject)Instantiate (_attachmentDatabase.mouthPrefabs[features.selectedMouth],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedArms != null) {
                attachedArms = null;
            }
            // Add Arms
            attachedArms = ((GameObject)Instantiate (_attachmentDatabase.armPrefabs[features.selectedArms],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedLegs != null) {
                attachedLegs = null;
            }
            // Add Legs
            attachedLegs = ((GameObject)Instantiate (_attachmentDatabase.legPrefabs[features.selectedLegs],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedBack != null) {
                attachedBack = null;
            }
            // Add Back
            attachedBack = ((GameObject)Instantiate (_attachmentDatabase.backPrefabs[features.selectedBack],
                transform.position, transform.rotation)).GetComponent<Attachment> ();

            if(attachedTail != null) {
                attachedTail = null;
            }
            // Add Tail
            attachedTail = ((GameObject)Instantiate (_attachmentDatabase.tailPrefabs[features.selectedTail],
                transform.position, transform.rotation)).GetComponent<Attachment> ();
            // Forces a full garbage collection after every non-pooled rebuild, which means on each
            // OnChangeAttachment call.
            System.GC.Collect ();
        }

        // Attach all attachments for easy cleanup
        attachedEyes.transform.parent = transform;
        // Parenting also makes every attachment move and rotate with the creature from here on.
        attachedEars.transform.parent = transform;
        attachedNose.transform.parent = transform;
        attachedMouth.transform.parent = transform;
        attachedArms.transform.parent = transform;
        attachedLegs.transform.parent = transform;
        attachedBack.transform.parent = transform;
        attachedTail.transform.parent = transform;
    }

    /// <summary>
    /// Sets baseHeightOffset to half the shape's world-space bounds height plus the height of one
    /// leg mesh. Example: a shape 2 units tall with a 0.4-unit leg mesh gives 1 + 0.4 = 1.4. If the
    /// leg hierarchy has no MeshRenderer, the offset stays 0 and only half the shape height is
    /// used.
    /// </summary>
    public void FindHeightOffset () { // used for shifting attachments around on the y for the material selection screen
        float shapeY = GetComponent<Renderer> ().bounds.size.y / 2f;
        float offset = 0f;

        if(attachedLegs.attachmentType == Attachment.AttachmentType.Single) {
            MeshRenderer[] meshRenderers = attachedLegs.singleTransform.GetComponentsInChildren<MeshRenderer> ();

            if(meshRenderers.Length > 0)
                offset = meshRenderers[0].bounds.size.y; // offsets of arms and back aren't accurate so using leg offset for now
        }
        // Double legs read the third MeshRenderer found under the left leg rather than the first,
        // so this read needs at least three renderers in that hierarchy.
        if(attachedLegs.attachmentType == Attachment.AttachmentType.Double) {
            MeshRenderer[] meshRenderers = attachedLegs.leftTransform.GetComponentsInChildren<MeshRenderer> ();

            if(meshRenderers.Length > 0)
                offset = meshRenderers[2].bounds.size.y;
        }

        features.baseHeightOffset = shapeY + offset;
    }

    /// <summary>
    /// Full rebuild, where the order matters. FindAttachmentPoints comes after AddAttachments
    /// because it reads each new attachment's type and writes its rotation. PositionAttachments
    /// then offsets along those rotated forward vectors. Colouring, boost and skin come last, onto
    /// the final instances. The mesh collider is on only for this sequence and is turned off again
    /// at the end.
    /// </summary>
    public void OnChangeAttachment () {
        blendShapeCollider.meshCollider.enabled = true;
        ClearAttachments ();
        AddAttachments ();
        ScaleAttachments ();
        FindAttachmentPoints ();
        PositionAttachments ();
        ColourAttachments ();
        BoostAttachments ();
        UpdateSkin ();
        blendShapeCollider.meshCollider.enabled = false;
    }

    /// <summary>
    /// Writes the selected skin's texture into the creature material's _Mask slot, along with
    /// tiling and offset. selectedSkin must be within _skinDatabase.skins.
    /// </summary>
    public void UpdateSkin () {
        GetComponent<Renderer> ().material.SetTexture ("_Mask", _skinDatabase.skins[features.selectedSkin].texture);
        GetComponent<Renderer> ().material.SetTextureScale ("_Mask", features.skinTiling);
        GetComponent<Renderer> ().material.SetTextureOffset ("_Mask", features.skinOffset);
    }
    #endregion

    #region RAYCAST_FUNCTIONS

    /// <summary>
    /// Orients probes from the creature's current axes: eyes, nose and mouth forward; ears down;
    /// left arm along +right and right arm along -right; legs up; back and tail backward.
    /// FindAttachmentPoints aims its rays at the creature's centre rather than along these
    /// rotations.
    /// </summary>
    public void RotateRaycastPoints () {
        leftEyeRaycast.transform.rotation = rightEyeRaycast.transform.rotation = Quaternion.LookRotation (transform.forward);
        centreEyeRaycast.transform.rotation = Quaternion.LookRotation (transform.forward);

        leftEarRaycast.transform.rotation = rightEarRaycast.transform.rotation = Quaternion.LookRotation (-transform.up);

        mouthRaycast.transform.rotation = noseRaycast.transform.rotation = Quaternion.LookRotation (transform.forward);

        leftArmRaycast.transform.rotation = Quaternion.LookRotation (transform.right);
        rightArmRaycast.transform.rotation = Quaternion.LookRotation (-transform.right);

        centreLegRaycast.transform.rotation = Quaternion.LookRotation (transform.up);

        rightLegRaycast.transform.rotation = leftLegRaycast.transform.rotation = Quaternion.LookRotation (transform.up);

        tailRaycast.transform.rotation = backRaycast.transform.rotation = Quaternion.LookRotation (-transform.forward);
    }

    /// <summary>
    /// For each slot, casts a ray from its probe toward the creature's pivot and takes the first
    /// collider hit as the attachment point. Single types use the centre probe and double types the
    /// left and right probes. Facing is set along the hit normal, back toward the probe along the
    /// ray, or along the creature's forward axis. A missed ray leaves the stored point and rotation
    /// as they were.
    /// </summary>
    public void FindAttachmentPoints () {
        RaycastHit hit;

        //eyes
        if(attachedEyes.attachmentType == Attachment.AttachmentType.Single) {
            // The direction needs no normalising: Physics.Raycast accepts any non-zero vector and
            // has unlimited range by default.
            if(Physics.Raycast (centreEyeRaycast.transform.position, transform.position - centreEyeRaycast.transform.position, out hit)) {
                centreEyePosition = hit.point;
                // Facing back toward the probe makes the eye's forward point out of the surface,
                // so a positive depth in PositionAttachments pushes it inward.
                attachedEyes.singleTransform.rotation = Quaternion.LookRotation ((centreEyeRaycast.transform.position - hit.point).normalized);
            }
        }
        else {
            if(Physics.Raycast (leftEyeRaycast.transform.position, transform.position - leftEyeRaycast.transform.position, out hit)) {
                leftEyePosition = hit.point;
                attachedEyes.leftTransform.rotation = Quaternion.LookRotation (hit.normal);
            }
            if(Physics.Raycast (rightEyeRaycast.transform.position, transform.position - rightEyeRaycast.transform.position, out hit)) {
                rightEyePosition = hit.point;
                attachedEyes.rightTransform.rotation = Quaternion.LookRotation (hit.normal);
            }
        }

        //ears
        if(attachedEars.attachmentType == Attachment.AttachmentType.Single) {
            if(Physics.Raycast (centreEarRaycast.transform.position, transform.position - centreEarRaycast.transform.position, out hit)) {
                centreEarPosition = hit.point;
              // Single ears face the creature's forward axis rather than the surface, so the hit
              // only supplies their position.
              attachedEars.singleTransform.rotation = Quaternion.LookRotation (transform.forward);
            }
        }
        else {
            if(Physics.Raycast (leftEarRaycast.transform.position, transform.position - leftEarRaycast.transform.position, out hit)) {
                leftEarPosition = hit.point;
                // Paired ears face back toward their own probes, unlike single ears.
                attachedEars.leftTransform.rotation = Quaternion.LookRotation ((leftEarRaycast.transform.position - hit.point).normalized);
            }
            if(Physics.Raycast (rightEarRaycast.transform.position, transform.position - rightEarRaycast.transform.position, out hit)) {
                rightEarPosition = hit.point;
                attachedEars.rightTransform.rotation = Quaternion.LookRotation ((rightEarRaycast.transform.position - hit.point).normalized);
            }
        }
        //nose
        if(Physics.Raycast (noseRaycast.transform.position, transform.position - noseRaycast.transform.position, out hit)) {
            nosePosition = hit.point;
            attachedNose.singleTransform.rotation = Quaternion.LookRotation ((noseRaycast.transform.position - hit.point).normalized);
        }

        //mouth
        if(Physics.Raycast (mouthRaycast.transform.position, transform.position - mouthRaycast.transform.position, out hit)) {
            mouthPosition = hit.point;
            attachedMouth.singleTransform.rotation = Quaternion.LookRotation (hit.normal);
        }

        //arms
        if(Physics.Raycast (leftArmRaycast.transform.position, transform.position - leftArmRaycast.transform.position, out hit)) {
            leftArmPosition = hit.point;
            attachedArms.leftTransform.rotation = Quaternion.LookRotation ((leftArmRaycast.transform.position - hit.point).normalized);
             // Arms first face back along the ray, then turn 90 degrees about their own Y. The
             // right arm turns -90 so the pair stays mirrored.
             attachedArms.leftTransform.rotation *= Quaternion.Euler (new Vector3 (0, 90, 0));
        }
        if(Physics.Raycast (rightArmRaycast.transform.position, transform.position - rightArmRaycast.transform.position, out hit)) {
            rightArmPosition = hit.point;
            attachedArms.rightTransform.rotation = Quaternion.LookRotation ((rightArmRaycast.transform.position - hit.point).normalized);
            attachedArms.rightTransform.rotation *= Quaternion.Euler (new Vector3 (0, -90, 0));
        }

        //legs
        if(attachedLegs.attachmentType == Attachment.AttachmentType.Single) {
            // Legs of both types face the creature's forward axis; the hit only gives their
            // position.
            if(Physics.Raycast (centreLegRaycast.transform.position, transform.position - centreLegRaycast.transform.position, out hit)) {
                centreLegPosition = hit.point;
                attachedLegs.singleTransform.rotation = Quaternion.LookRotation (transform.forward);
            }
        }
        else {
            if(Physics.Raycast (leftLegRaycast.transform.position, transform.position - leftLegRaycast.transform.position, out hit)) {
                leftLegPosition = hit.point;
                attachedLegs.leftTransform.rotation = Quaternion.LookRotation (transform.forward);
            }
            if(Physics.Raycast (rightLegRaycast.transform.position, transform.position - rightLegRaycast.transform.position, out hit)) {
                rightLegPosition = hit.point;
                attachedLegs.rightTransform.rotation = Quaternion.LookRotation (transform.forward);
            }
        }

        //back
        if(Physics.Raycast (backRaycast.transform.position, transform.position - backRaycast.transform.position, out hit)) {
            // Back and tail face along the surface normal at the hit point.
            backPosition = hit.point;
            attachedBack.singleTransform.rotation = Quaternion.LookRotation (hit.normal);
        }

        //tail
        if(Physics.Raycast (tailRaycast.transform.position, transform.position - tailRaycast.transform.position, out hit)) {
            tailPosition = hit.point;
            attachedTail.singleTransform.rotation = Quaternion.LookRotation (hit.normal);
        }
    }

    /// <summary>
    /// Deactivates each existing attachment's GameObject; null slots are skipped, so a partly built
    /// set is handled.
    /// </summary>
    public void HideAttachments () {
        if(attachedEyes != null)
            attachedEyes.gameObject.SetActive (false);
        if(attachedEars != null)
            attachedEars.gameObject.SetActive (false);
        if(attachedNose != null)
            attachedNose.gameObject.SetActive (false);
        if(attachedMouth != null)
            attachedMouth.gameObject.SetActive (false);
        if(attachedArms != null)
            attachedArms.gameObject.SetActive (false);
        if(attachedLegs != null)
            attachedLegs.gameObject.SetActive (false);
        if(attachedBack != null)
            attachedBack.gameObject.SetActive (false);
        if(attachedTail != null)
            attachedTail.gameObject.SetActive (false);
    }

    /// <summary>
    /// Activates every non-null attachment, including ones a caller had hidden, because
    /// PositionAttachments calls this at its end.
    /// </summary>
    public void ShowAttachments () {
        if(attachedEyes != null)
            attachedEyes.gameObject.SetActive (true);
        if(attachedEars != null)
            attachedEars.gameObject.SetActive (true);
        if(attachedNose != null)
            attachedNose.gameObject.SetActive (true);
        if(attachedMouth != null)
            attachedMouth.gameObject.SetActive (true);
        if(attachedArms != null)
            attachedArms.gameObject.SetActive (true);
        if(attachedLegs != null)
            attachedLegs.gameObject.SetActive (true);
        if(attachedBack != null)
            attachedBack.gameObject.SetActive (true);
        if(attachedTail != null)
            attachedTail.gameObject.SetActive (true);
    }

    /// <summary>
    /// Sets the chosen slot's scale to the midpoint of its attachment's minScale and maxScale and
    /// its depth to 1, then rebuilds. Example: minScale 0.5 and maxScale 1.5 give 1.0. Elements
    /// with no case here, such as Shape or Skin, change nothing but still trigger the rebuild.
    /// </summary>
    public void ResetAttachmentScaleAndDepth (CustomisationElement elementToReset) {
        switch(elementToReset) {
            case CustomisationElement.Eyes: {
                    features.eyesScale = (attachedEyes.maxScale + attachedEyes.minScale) / 2f;
                    features.eyesDepth = 1f;
                    break;
                }
            case CustomisationElement.Arms: {
                    features.armsScale = (attachedArms.maxScale + attachedArms.minScale) / 2f;
                    features.armsDepth = 1f;
                    break;
                }
            case CustomisationElement.Legs: {
                    features.legsScale = (attachedLegs.maxScale + attachedLegs.minScale) / 2f;
                    features.legsDepth = 1f;
                    break;
                }
            case CustomisationElement.Ears: {
                    features.earsScale = (attachedEars.maxScale + attachedEars.minScale) / 2f;
                    features.earsDepth = 1f;
                    break;
                }
            case CustomisationElement.Tail: {
                    features.tailScale = (attachedTail.maxScale + attachedTail.minScale) / 2f;
                    features.tailDepth = 1f;
                    break;
                }
            case CustomisationElement.Mouth: {
                    features.mouthScale = (attachedMouth.maxScale + attachedMouth.minScale) / 2f;
                    features.mouthDepth = 1f;
                    break;
                }
            case CustomisationElement.Nose: {
                    features.noseScale = (attachedNose.maxScale + attachedNose.minScale) / 2f;
                    features.noseDepth = 1f;
                    break;
                }
            case CustomisationElement.Back: {
                    features.backScale = (attachedBack.maxScale + attachedBack.minScale) / 2f;
                    features.backDepth = 1f;
                    break;
                }
        }
        // The rebuild respawns the attachment; ScaleAttachments and PositionAttachments inside it
        // apply the new scale and depth.
        OnChangeAttachment ();
    }

    /// <summary>
    /// Moves each attachment transform to its stored hit point, then back along its own forward
    /// vector by depth × depthMultiplier. FindAttachmentPoints makes forward point away from the
    /// surface for most slots, so positive depth sinks an attachment into the body and negative
    /// depth lifts it out. Example: nosePosition at z = 0.5, forward (0, 0, 1), noseDepth 1 and
    /// depthMultiplier 0.02 give z = 0.48.
    /// </summary>
    public void PositionAttachments () {
        // Attachments are deactivated while they move and reactivated by ShowAttachments at the
        // end.
        HideAttachments ();

        // eyes
        if(attachedEyes.attachmentType == Attachment.AttachmentType.Single) {
            attachedEyes.singleTransform.position = centreEyePosition - attachedEyes.singleTransform.forward * features.eyesDepth * attachedEyes.depthMultiplier;
        }
        else {
            attachedEyes.leftTransform.position = leftEyePosition - attachedEyes.leftTransform.forward * features.eyesDepth * attachedEyes.depthMultiplier;
            attachedEyes.rightTransform.position = rightEyePosition - attachedEyes.rightTransform.forward * features.eyesDepth * attachedEyes.depthMultiplier;
        }

        // ears
        if(attachedEars.attachmentType == Attachment.AttachmentType.Single) {
            attachedEars.singleTransform.position = centreEarPosition - attachedEars.singleTransform.forward * features.earsDepth * attachedEars.depthMultiplier;
        }
        else {
            attachedEars.leftTransform.position = leftEarPosition - attachedEars.leftTransform.forward * features.earsDepth * attachedEars.depthMultiplier;
            attachedEars.rightTransform.position = rightEarPosition - attachedEars.rightTransform.forward * features.earsDepth * attachedEars.depthMultiplier;
        }

        // nose
        attachedNose.singleTransform.position = nosePosition - attachedNose.singleTransform.forward * features.noseDepth * attachedNose.depthMultiplier;

        // mouth
        attachedMouth.singleTransform.position = mouthPosition - attachedMouth.singleTransform.forward * features.mouthDepth * attachedMouth.depthMultiplier;

        // arms
        attachedArms.leftTransform.position = leftArmPosition - attachedArms.leftTransform.forward * features.armsDepth * attachedArms.depthMultiplier;
        attachedArms.rightTransform.position = rightArmPosition - attachedArms.rightTransform.forward * features.armsDepth * attachedArms.depthMultiplier;

        // legs
        if(attachedLegs.attachmentType == Attachment.AttachmentType.Single) {
            attachedLegs.singleTransform.position = centreLegPosition - attachedLegs.singleTransform.forward * features.legsDepth * attachedLegs.depthMultiplier;
        }
        else {
            // Double legs ignore their own rotation and use world down, so position = hit + up ×
            // depth × multiplier. Example: legsDepth 1 with multiplier 0.05 raises both legs 0.05
            // in world Y.
            attachedLegs.leftTransform.position = leftLegPosition - Vector3.down * features.legsDepth * attachedLegs.depthMultiplier;
            attachedLegs.rightTransform.position = rightLegPosition - Vector3.down * features.legsDepth * attachedLegs.depthMultiplier;
        }

        // back
        attachedBack.singleTransform.position = backPosition - attachedBack.singleTransform.forward * features.backDepth * attachedBack.depthMultiplier;

        // tail
        attachedTail.singleTransform.position = tailPosition - attachedTail.singleTransform.forward * features.tailDepth * attachedTail.depthMultiplier;

        ShowAttachments ();
    }
    #endregion

    #region COLOURING

    /// <summary>
    /// Looks up colours by index in colourDatabase.colours and writes the shape's pair into
    /// _ColourOne and _ColourTwo on its own material. It then gives each existing attachment its
    /// primary and secondary colour via SetColours. Null attachments are skipped, and every index
    /// must be within the colour array.
    /// </summary>
    public void ColourAttachments () {
        // shape
        GetComponent<Renderer> ().material.SetColor ("_ColourOne", colourDatabase.colours[features.baseShapeColours.primaryColourIndex]);
        GetComponent<Renderer> ().material.SetColor ("_ColourTwo", colourDatabase.colours[features.baseShapeColours.secondaryColourIndex]);

        // attachment colours
        if(attachedEyes) {
            attachedEyes.SetColours (
                colourDatabase.colours[features.eyeColours.primaryColourIndex],
                colourDatabase.colours[features.eyeColours.secondaryColourIndex]
            );
        }
        if(attachedEars) {
            attachedEars.SetColours (
                colourDatabase.colours[features.earColours.primaryColourIndex],
                colourDatabase.colours[features.earColours.secondaryColourIndex]
            );
        }
        if(attachedNose) {
            attachedNose.SetColours (
                colourDatabase.colours[features.noseColours.primaryColourIndex],
                colourDatabase.colours[features.noseColours.secondaryColourIndex]
            );
        }
        if(attachedMouth) {
            attachedMouth.SetColours (
                colourDatabase.colours[features.mouthColours.primaryColourIndex],
                colourDatabase.colours[features.mouthColours.secondaryColourIndex]
            );
        }
        if(attachedArms) {
            attachedArms.SetColours (
                colourDatabase.colours[features.armColours.primaryColourIndex],
                colourDatabase.colours[features.armColours.secondaryColourIndex]
            );
        }
        if(attachedLegs) {
            attachedLegs.SetColours (
                colourDatabase.colours[features.legColours.primaryColourIndex],
                colourDatabase.colours[features.legColours.secondaryColourIndex]
            );
        }
        if(attachedTail) {
            attachedTail.SetColours (
                colourDatabase.colours[features.tailColours.primaryColourIndex],
                colourDatabase.colours[features.tailColours.secondaryColourIndex]
            );
        }
        if(attachedBack) {
            attachedBack.SetColours (
                colourDatabase.colours[features.backColours.primaryColourIndex],
                colourDatabase.colours[features.backColours.secondaryColourIndex]
            );
        }
    }

    /// <summary>
    /// Runs on every rebuild whatever spliceOmatic is set to; only non-null attachments receive the
    /// attachment boost.
    /// </summary>
    public void BoostAttachments () {
        // material boost (used for spliceomatic)
        GetComponent<Renderer> ().material.SetFloat ("_Boost", spliceOmaticCreatureMaterialBoost);

        if(attachedEyes) {
            attachedEyes.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedEars) {
            attachedEars.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedNose) {
            attachedNose.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedMouth) {
            attachedMouth.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedArms) {
            attachedArms.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedLegs) {
            attachedLegs.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedTail) {
            attachedTail.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
        if(attachedBack) {
            attachedBack.SetBoost (spliceOmaticAttachmentMaterialBoost);
        }
    }
    #endregion

    #region CUSTOMISATION_FUNCTIONS

    /// <summary>
    /// Moves the probe or probes for one slot by shiftAmount, then rebuilds so the rays are recast
    /// from the new spot. Paired probes are mirrored by negating x for the right side. Example: a
    /// shift of (0.01, 0.02, 0) moves the left probe by that and the right one by (-0.01, 0.02, 0).
    /// Shape and Skin have no case and only trigger the rebuild.
    /// </summary>
    public void ShiftRaycastPoint (CustomisationElement customisationElement, Vector3 shiftAmount) {
        switch(customisationElement) {
            case CustomisationElement.Eyes: {
                    // The attachment currently spawned decides which probes move, so the probe set
                    // for the other type keeps its old offset.
                    if(attachedEyes.attachmentType == Attachment.AttachmentType.Single) {
                        centreEyeRaycast.Shift (shiftAmount);
                    }
                    else {
                        leftEyeRaycast.Shift (shiftAmount);
                        rightEyeRaycast.Shift (new Vector3 (-shiftAmount.x, shiftAmount.y, shiftAmount.z));
                    }
                    break;
                }

            case CustomisationElement.Ears: {
                    if(attachedEars.attachmentType == Attachment.AttachmentType.Single) {
                        centreEarRaycast.Shift (shiftAmount);
                    }
                    else {
                        leftEarRaycast.Shift (shiftAmount);
                        rightEarRaycast.Shift (new Vector3 (-shiftAmount.x, shiftAmount.y, shiftAmount.z));
                    }
                    break;
                }

            case CustomisationElement.Nose: {
                    noseRaycast.Shift (shiftAmount);
                    break;
                }

            case CustomisationElement.Mouth: {
                    mouthRaycast.Shift (shiftAmount);
                    break;
                }

            case CustomisationElement.Arms: {
                    leftArmRaycast.Shift (shiftAmount);
                    rightArmRaycast.Shift (new Vector3 (-shiftAmount.x, shiftAmount.y, shiftAmount.z));
                    break;
                }

            case CustomisationElement.Legs: {
                    if(attachedLegs.attachmentType == Attachment.AttachmentType.Single) {
                        centreLegRaycast.Shift (shiftAmount);
                    }
                    else {
                        leftLegRaycast.Shift (shiftAmount);
                        rightLegRaycast.Shift (new Vector3 (-shiftAmount.x, shiftAmount.y, shiftAmount.z));
                    }
                    break;
                }

            case CustomisationElement.Back: {
                    backRaycast.Shift (shiftAmount);
                    break;
                }

            case CustomisationElement.Tail: {
                    tailRaycast.Shift (shiftAmount);
                    break;
                }
        }
        OnChangeAttachment ();
    }

    /// <summary>
    /// Re-rolls every slot, resets most probes, sets scales and depths, applies small random probe
    /// shifts and rebuilds. Eyes are always rolled from the full list. Every other slot first rolls
    /// a chance and takes index 0 when it fails. Reads _attachmentDatabase, which must already be
    /// set.
    /// </summary>
    public void RandomiseAttachments () {
        // eyes
        features.selectedEyes = UnityEngine.Random.Range (0, _attachmentDatabase.eyePrefabs.Count);
        // Rejection sampling: indices not enabledInCBL are redrawn unless previewNewAttachments is
        // on, so each list needs at least one enabled entry for the loop to end.
        while(!_attachmentDatabase.eyeAttachments[features.selectedEyes].enabledInCBL && !previewNewAttachments) {
            // select new eyes
            features.selectedEyes = UnityEngine.Random.Range (0, _attachmentDatabase.eyePrefabs.Count);
        }

        // ears
        int chance = UnityEngine.Random.Range (0, 100);
        // Random.Range with int arguments excludes the upper bound, so chance is 0 to 99 and > 50
        // passes on 49 of the 100 values.
        if(chance > 50) {
            features.selectedEars = UnityEngine.Random.Range (0, _attachmentDatabase.earPrefabs.Count);
            while(!_attachmentDatabase.earAttachments[features.selectedEars].enabledInCBL && !previewNewAttachments) {
                // select new ears
                features.selectedEars = UnityEngine.Random.Range (0, _attachmentDatabase.earPrefabs.Count);
            }
        }
        else {
            features.selectedEars = 0;
        }

        // nose
        chance = UnityEngine.Random.Range (0, 100);
        if(chance > 50) {
            features.selectedNose = UnityEngine.Random.Range (0, _attachmentDatabase.nosePrefabs.Count);
            while(!_attachmentDatabase.noseAttachments[features.selectedNose].enabledInCBL && !previewNewAttachments) {
                // select new nose
                features.selectedNose = UnityEngine.Random.Range (0, _attachmentDatabase.nosePrefabs.Count);
            }
        }
        else {
            features.selectedNose = 0;
        }

        // mouth
        chance = UnityEngine.Random.Range (0, 100);
        // Mouth and the slots after it test > 35, which passes on 64 of the 100 values.
        if(chance > 35) {
            features.selectedMouth = UnityEngine.Random.Range (0, _attachmentDatabase.mouthPrefabs.Count);
            while(!_attachmentDatabase.mouthAttachments[features.selectedMouth].enabledInCBL && !previewNewAttachments) {
                // select new mouth
                features.selectedMouth = UnityEngine.Random.Range (0, _attachmentDatabase.mouthPrefabs.Count);
            }
        }
        else {
            features.selectedMouth = 0;
        }
        // arms
        chance = UnityEngine.Random.Range (0, 100);
        if(chance > 35) {
            features.selectedArms = UnityEngine.Random.Range (0, _attachmentDatabase.armPrefabs.Count);
            while(!_attachmentDatabase.armAttachments[features.selectedArms].enabledInCBL && !previewNewAttachments) {
                // select new arms
                features.selectedArms = UnityEngine.Random.Range (0, _attachmentDatabase.armPrefabs.Count);
            }
        }
        else {
            features.selectedArms = 0;
        }

        // legs
        chance = UnityEngine.Random.Range (0, 100);
        if(chance > 35) {
            features.selectedLegs = UnityEngine.Random.Range (0, _attachmentDatabase.legPrefabs.Count);
            while(!_attachmentDatabase.legAttachments[features.selectedLegs].enabledInCBL && !previewNewAttachments) {
                // select new Legs
                features.selectedLegs = UnityEngine.Random.Range (0, _attachmentDatabase.legPrefabs.Count);
            }
        }
        else {
            features.selectedLegs = 0;
        }

        // back
        chance = UnityEngine.Random.Range (0, 100);
        if(chance > 35) {
            features.selectedBack = UnityEngine.Random.Range (0, _attachmentDatabase.backPrefabs.Count);
            while(!_attachmentDatabase.backAttachments[features.selectedBack].enabledInCBL && !previewNewAttachments) {
                // select new back features
                features.selectedBack = UnityEngine.Random.Range (0, _attachmentDatabase.backPrefabs.Count);
            }
        }
        else {
            features.selectedBack = 0;
        }

        // tail
        chance = UnityEngine.Random.Range (0, 100);
        if(chance > 35) {
            features.selectedTail = UnityEngine.Random.Range (0, _attachmentDatabase.tailPrefabs.Count);
            while(!_attachmentDatabase.tailAttachments[features.selectedTail].enabledInCBL && !previewNewAttachments) {
                // select new tail features
                features.selectedTail = UnityEngine.Random.Range (0, _attachmentDatabase.tailPrefabs.Count);
            }
        }
        else {
            features.selectedTail = 0;
        }

        // defaults first to reset raycast points
        leftEyeRaycast.Reset ();
        // Centre eye, centre ear and centre leg probes are not reset here and keep any earlier
        // shift.
        rightEyeRaycast.Reset ();
        leftEarRaycast.Reset ();
        rightEarRaycast.Reset ();
        noseRaycast.Reset ();
        mouthRaycast.Reset ();
        leftArmRaycast.Reset ();
        rightArmRaycast.Reset ();
        leftLegRaycast.Reset ();
        rightLegRaycast.Reset ();
        backRaycast.Reset ();
        tailRaycast.Reset ();

        // Scale 1 for every slot, not the min-max midpoint that ResetAttachmentScaleAndDepth uses.
        features.eyesScale = 1;
        features.earsScale = 1;
        features.noseScale = 1;
        features.mouthScale = 1;
        features.armsScale = 1;
        features.legsScale = 1;
        features.backScale = 1;
        features.tailScale = 1;

        // next depth obviously

        features.eyesDepth = -0.002f;
        // Eyes get a slight negative depth, which PositionAttachments turns into a small offset
        // out of the surface; every other slot sits at its hit point.
        features.earsDepth = 0;
        features.noseDepth = 0;
        features.mouthDepth = 0;
        features.armsDepth = 0;
        features.legsDepth = 0;
        features.backDepth = 0;
        features.tailDepth = 0;

        // then randomise shift any remaining raycast points -- eyes first
        Vector3 newShiftAmount = new Vector3 (UnityEngine.Random.Range (-0.06f, 0.015f), UnityEngine.Random.Range (0, 0.075f), 0);
        // Eye x lies in [-0.06, 0.015] and y in [0, 0.075]. The right eye receives the same shift
        // with x negated, so (-0.03, 0.04, 0) on the left becomes (0.03, 0.04, 0) on the right.
        leftEyeRaycast.Shift (newShiftAmount);
        rightEyeRaycast.Shift (new Vector3 (-newShiftAmount.x, newShiftAmount.y, newShiftAmount.z));

        // ears
        newShiftAmount = Vector3.zero;
        // A zero shift leaves both ear probes where Reset put them.
        leftEarRaycast.Shift (newShiftAmount);
        rightEarRaycast.Shift (newShiftAmount);


        // nose and mouth
        newShiftAmount = new Vector3 (0, UnityEngine.Random.Range (-0.0005f, 0.0005f), 0);
        // Nose y moves by at most 0.0005 either way; the mouth is then moved down by between 0.01
        // and 0.02.
        noseRaycast.Shift (newShiftAmount);
        newShiftAmount = new Vector3 (0, UnityEngine.Random.Range (-0.01f, -0.02f), 0);
        mouthRaycast.Shift (newShiftAmount);

        // arms
        newShiftAmount = new Vector3 (UnityEngine.Random.Range (leftArmRaycast.minX / 4, leftArmRaycast.maxX / 4), UnityEngine.Random.Range (leftArmRaycast.minY / 4, leftArmRaycast.maxY / 4), 0);
        // Arms and legs use a quarter of the left probe's own min and max limits, mirrored for the
        // right. Example: minX -0.2 and maxX 0.2 give an x between -0.05 and 0.05.
        leftArmRaycast.Shift (newShiftAmount);
        rightArmRaycast.Shift (new Vector3 (-newShiftAmount.x, newShiftAmount.y, newShiftAmount.z));

        // legs
        newShiftAmount = new Vector3 (UnityEngine.Random.Range (leftLegRaycast.minX / 4, leftLegRaycast.maxX / 4), UnityEngine.Random.Range (leftLegRaycast.minY / 4, leftLegRaycast.maxY / 4), 0);
        leftLegRaycast.Shift (newShiftAmount);
        rightLegRaycast.Shift (new Vector3 (-newShiftAmount.x, newShiftAmount.y, newShiftAmount.z));

        // back
        newShiftAmount = new Vector3 (0, UnityEngine.Random.Range (backRaycast.minY / 4, backRaycast.maxY / 4), 0);
        // Back and tail shift only in y, within a quarter of their own limits.
        backRaycast.Shift (newShiftAmount);

        // and tail
        newShiftAmount = new Vector3 (0, UnityEngine.Random.Range (tailRaycast.minY / 4, tailRaycast.maxY / 4), 0);
        tailRaycast.Shift (newShiftAmount);

        // Only this rebuild makes the new selections, probe positions, scales and depths visible.
        OnChangeAttachment ();
    }

    /// <summary>
    /// Re-rolls one slot's index, resets its probes, sets its scale to 1 and rebuilds; depth is
    /// kept. There is no separate roll that forces index 0, so 0 comes up only if drawn. The
    /// database is read through mainLabController, which must be set.
    /// </summary>
    public void RandomiseSingleElementAttachment(CustomisationElement elementToRandomise) {
        switch(elementToRandomise) {
            case CustomisationElement.Eyes: {
                    features.selectedEyes = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.eyePrefabs.Count);
                    // Same rejection loop as RandomiseAttachments: it ends only once an
                    // enabledInCBL entry is drawn, unless previewNewAttachments is on.
                    while(!mainLabController.cblManager.attachmentDatabase.eyeAttachments[features.selectedEyes].enabledInCBL && !previewNewAttachments) {
                        features.selectedEyes = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.eyePrefabs.Count);
                    }
                    // Only the paired probes reset, so centreEyeRaycast, which single-type eyes
                    // use, keeps its shift.
                    leftEyeRaycast.Reset ();
                    rightEyeRaycast.Reset ();

                    features.eyesScale = 1;
                    break;
                }

            case CustomisationElement.Arms: {
                    features.selectedArms = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.armPrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.armAttachments[features.selectedArms].enabledInCBL && !previewNewAttachments) {
                        features.selectedArms = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.armPrefabs.Count);
                    }
                    leftArmRaycast.Reset ();
                    rightArmRaycast.Reset ();

                    features.armsScale = 1;
                    break;
                }

            case CustomisationElement.Legs: {
                    features.selectedLegs = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.legPrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.legAttachments[features.selectedLegs].enabledInCBL && !previewNewAttachments) {
                        features.selectedLegs = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.legPrefabs.Count);
                    }
                    leftLegRaycast.Reset ();
                    rightLegRaycast.Reset ();

                    features.legsScale = 1;
                    break;
                }

            case CustomisationElement.Ears: {
                    features.selectedEars = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.earPrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.earAttachments[features.selectedEars].enabledInCBL && !previewNewAttachments) {
                        features.selectedEars = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.earPrefabs.Count);
                    }
                    leftEarRaycast.Reset ();
                    rightEarRaycast.Reset ();

                    features.earsScale = 1;
                    break;
                }

            case CustomisationElement.Tail: {
                    features.selectedTail = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.tailPrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.tailAttachments[features.selectedTail].enabledInCBL && !previewNewAttachments) {
                        features.selectedTail = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.tailPrefabs.Count);
                    }
                    // Slots with one probe reset just that probe.
                    tailRaycast.Reset ();

                    features.tailScale = 1;
                    break;
                }

            case CustomisationElement.Mouth: {
                    features.selectedMouth = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.mouthPrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.mouthAttachments[features.selectedMouth].enabledInCBL && !previewNewAttachments) {
                        features.selectedMouth = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.mouthPrefabs.Count);
                    }
                    mouthRaycast.Reset ();

                    features.mouthScale = 1;
                    break;
                }

            case CustomisationElement.Nose: {
                    features.selectedNose = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.nosePrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.noseAttachments[features.selectedNose].enabledInCBL && !previewNewAttachments) {
                        features.selectedNose = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.nosePrefabs.Count);
                    }
                    noseRaycast.Reset ();

                    features.noseScale = 1;
                    break;
                }

            case CustomisationElement.Back: {
                    features.selectedBack = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.backPrefabs.Count);
                    while(!mainLabController.cblManager.attachmentDatabase.backAttachments[features.selectedBack].enabledInCBL && !previewNewAttachments) {
                        features.selectedBack = UnityEngine.Random.Range (0, mainLabController.cblManager.attachmentDatabase.backPrefabs.Count);
                    }
                    backRaycast.Reset ();

                    features.backScale = 1;
                    break;
                }
        }
        OnChangeAttachment ();
    }
    #endregion

    #region COLOURING_FUNCTIONS

    /// <summary>
    /// On 24 of 100 chance values (76 to 99), picks any skin and a scale in [1.8, 4] that is used
    /// for both tiling and offset: a scale of 3 gives tiling (3, 3) and offset (3, 3). Otherwise it
    /// selects skin 0 and keeps the current tiling and offset. The rebuild runs UpdateSkin to apply
    /// the result.
    /// </summary>
    public void RandomiseSkin () {
        int chance = UnityEngine.Random.Range (0, 100);
        if(chance > 75) {
            float skinScale = UnityEngine.Random.Range (1.8f, 4f);
            features.selectedSkin = UnityEngine.Random.Range (0, _skinDatabase.skins.Length);
            features.skinTiling = new Vector2 (skinScale, skinScale);
            features.skinOffset = new Vector2 (skinScale, skinScale);
        }
        else {
            features.selectedSkin = 0;
        }
        OnChangeAttachment ();
    }

    /// <summary>
    /// Writes random colour indices into features only; materials change when ColourAttachments or
    /// OnChangeAttachment next runs. The shape's secondary is redrawn until it differs from the
    /// primary, which needs at least two colours.
    /// </summary>
    public void RandomiseColours () {
        int chance = UnityEngine.Random.Range (0, 100);

        // always randomise the base shape colours - ensure they are different values
        features.baseShapeColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
        // The do-while draws at least once and repeats only while the two indices match; with N
        // colours, each draw matches with chance 1/N.
        do {
            features.baseShapeColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
        }
        while(features.baseShapeColours.secondaryColourIndex == features.baseShapeColours.primaryColourIndex);

        // have a small percentage chance to have default eye attachments
        if(chance < 80) {
            // chance 0 to 79 gives eyes colour index 1 with the shape's secondary as detail; 80 to
            // 99 copies the shape pair.
            AttachmentColours eyeColours = new AttachmentColours ();

            eyeColours.primaryColourIndex = 1;

            eyeColours.secondaryColourIndex = features.baseShapeColours.secondaryColourIndex;
            features.eyeColours = eyeColours;
        }
        else {
            features.eyeColours = new AttachmentColours (features.baseShapeColours);
        }

        // the rest of the attachments all have the same colours as the shape
        features.earColours = new AttachmentColours (features.baseShapeColours);
        features.noseColours = new AttachmentColours (features.baseShapeColours);
        features.mouthColours = new AttachmentColours (features.baseShapeColours);
        features.armColours = new AttachmentColours (features.baseShapeColours);
        features.legColours = new AttachmentColours (features.baseShapeColours);
        features.backColours = new AttachmentColours (features.baseShapeColours);
        features.tailColours = new AttachmentColours (features.baseShapeColours);
    }

    // called when a new creature is made
    // these colours are the starter colours of all new creatures, and are hardcoded
    void ColourNewCreature () {
        // Same scheme as RandomiseColours, but both shape colours come from _starterColours. The
        // random value picks a position in that list and the colour index is the entry there, so
        // position 3 gives colour index 9. Called only from CreatureNewCreature, which applies the
        // colours through its rebuild afterwards.
        int chance = UnityEngine.Random.Range (0, 100);

        // always randomise the base shape colours from the starter colours - ensure they are different values
        features.baseShapeColours.primaryColourIndex = _starterColours[UnityEngine.Random.Range(0, _starterColours.Length)];
        do {
            features.baseShapeColours.secondaryColourIndex = _starterColours[UnityEngine.Random.Range(0, _starterColours.Length)];
        }
        while(features.baseShapeColours.secondaryColourIndex == features.baseShapeColours.primaryColourIndex);

        // have a small percentage chance to have default eye attachments
        if(chance < 80) {
            AttachmentColours eyeColours = new AttachmentColours ();

            eyeColours.primaryColourIndex = 1;

            eyeColours.secondaryColourIndex = features.baseShapeColours.secondaryColourIndex;
            features.eyeColours = eyeColours;
        }
        else {
            features.eyeColours = new AttachmentColours (features.baseShapeColours);
        }

        // the rest of the attachments all have the same colours as the shape
        features.earColours = new AttachmentColours (features.baseShapeColours);
        features.noseColours = new AttachmentColours (features.baseShapeColours);
        features.mouthColours = new AttachmentColours (features.baseShapeColours);
        features.armColours = new AttachmentColours (features.baseShapeColours);
        features.legColours = new AttachmentColours (features.baseShapeColours);
        features.backColours = new AttachmentColours (features.baseShapeColours);
        features.tailColours = new AttachmentColours (features.baseShapeColours);
    }

    /// <summary>
    /// Gives one element a random primary index and a different secondary index. Nothing is pushed
    /// to materials here, so ColourAttachments must run afterwards to show the change.
    /// </summary>
    public void RandomiseSingleElementColour (CustomisationElement elementToColour) {
        AttachmentColours colours = new AttachmentColours ();

        colours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
        switch(elementToColour) {
            case CustomisationElement.Shape: {
                    features.baseShapeColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.baseShapeColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.baseShapeColours.secondaryColourIndex == features.baseShapeColours.primaryColourIndex);
                    break;
                }
            case CustomisationElement.Eyes: {
                    features.eyeColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.eyeColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.eyeColours.secondaryColourIndex == features.eyeColours.primaryColourIndex);
                    break;
                }
            case CustomisationElement.Arms: {
                    features.armColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.armColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.armColours.secondaryColourIndex == features.armColours.primaryColourIndex);
                    break;
                }

            case CustomisationElement.Legs: {
                    features.legColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.legColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.legColours.secondaryColourIndex == features.legColours.primaryColourIndex);
                    break;
                }

            case CustomisationElement.Ears: {
                    features.earColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.earColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.earColours.secondaryColourIndex == features.earColours.primaryColourIndex);
                    break;
                }
            case CustomisationElement.Tail: {
                    features.tailColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.tailColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.tailColours.secondaryColourIndex == features.tailColours.primaryColourIndex);
                    break;
                }
            case CustomisationElement.Mouth: {
                    features.mouthColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.mouthColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.mouthColours.secondaryColourIndex == features.mouthColours.primaryColourIndex);
                    break;
                }
            case CustomisationElement.Nose: {
                    features.noseColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.noseColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.noseColours.secondaryColourIndex == features.noseColours.primaryColourIndex);
                    break;
                }

            case CustomisationElement.Back: {
                    features.backColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.backColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.backColours.secondaryColourIndex == features.backColours.primaryColourIndex);
                    break;
                }

            case CustomisationElement.Skin: {
                    // Skin re-rolls the shape's colour pair, the same as the Shape case; the skin
                    // texture itself is untouched.
                    features.baseShapeColours.primaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    do {
                        features.baseShapeColours.secondaryColourIndex = UnityEngine.Random.Range (0, colourDatabase.colours.Length);
                    }
                    while(features.baseShapeColours.secondaryColourIndex == features.baseShapeColours.primaryColourIndex);
                    break;
                }
        }
    }
    #endregion

    #region SAVE_LOAD_FUNCTIONS

    /// <summary>
    /// Replaces features with a new CreatureFeatures built from the saved one, restores probe
    /// positions, rebuilds and then raises onLoadComplete. attachmentdb is used only when no
    /// database is set yet, so a null argument keeps the current one.
    /// </summary>
    public void LoadFeatures (CreatureInfo c, AttachmentDatabase attachmentdb) {
        if(_attachmentDatabase == null) {
            _attachmentDatabase = attachmentdb;
        }

        features = new CreatureFeatures (c.features);
        // Probes must be restored before the rebuild, because OnChangeAttachment casts its rays
        // from them.
        GetRaycastPointsFromSave ();
        OnChangeAttachment ();

        if(onLoadComplete != null)
            onLoadComplete ();
    }

    /// <summary>
    /// Probe offsets are copied into features first, so the snapshot stored in c includes current
    /// positions. Reversing the two steps would save the offsets from before this edit.
    /// </summary>
    public void SaveFeatures (CreatureInfo c) {
        // Save Raycast Point Information
        GetRaycastPointsToSave ();
        // c receives a newly constructed CreatureFeatures rather than the live features reference.
        c.features = new CreatureFeatures (features);
    }

    /// <summary>
    /// Discards unsaved edits by reloading the current creature's stored features. It passes no
    /// database, so _attachmentDatabase must already be set.
    /// </summary>
    public void RevertFeatures () {
        LoadFeatures (playerInfo.playerCreatures[playerInfo.currentCreatureID], null);
    }

    /// <summary>
    /// Copies each probe's xyPos into features. SaveFeatures calls this, and
    /// GetRaycastPointsFromSave feeds the values back through Shift.
    /// </summary>
    public void GetRaycastPointsToSave () {
        features.leftEyeRaycastPositionXY = leftEyeRaycast.xyPos;
        features.centreEyeRaycastPositionXY = centreEyeRaycast.xyPos;
        features.rightEyeRaycastPositionXY = rightEyeRaycast.xyPos;
        features.leftEarRaycastPositionXY = leftEarRaycast.xyPos;
        features.centreEarRaycastPositionXY = centreEarRaycast.xyPos;
        features.rightEarRaycastPositionXY = rightEarRaycast.xyPos;
        features.noseRaycastPositionXY = noseRaycast.xyPos;
        features.mouthRaycastPositionXY = mouthRaycast.xyPos;
        features.leftArmRaycastPositionXY = leftArmRaycast.xyPos;
        features.rightArmRaycastPositionXY = rightArmRaycast.xyPos;
        features.leftLegRaycastPositionXY = leftLegRaycast.xyPos;
        features.centreLegRaycastPositionXY = centreLegRaycast.xyPos;
        features.rightLegRaycastPositionXY = rightLegRaycast.xyPos;
        features.backRaycastPositionXY = backRaycast.xyPos;
        features.tailRaycastPositionXY = tailRaycast.xyPos;
    }

    /// <summary>
    /// Rotates the probes first, then resets each one and shifts it by its saved xy. Right-side
    /// probes store their own values, so no mirroring happens here.
    /// </summary>
    void GetRaycastPointsFromSave () {
        RotateRaycastPoints ();

        leftEyeRaycast.Reset ();
        leftEyeRaycast.Shift (features.leftEyeRaycastPositionXY);

        centreEyeRaycast.Reset ();
        centreEyeRaycast.Shift (features.centreEyeRaycastPositionXY);

        rightEyeRaycast.Reset ();
        rightEyeRaycast.Shift (features.rightEyeRaycastPositionXY);

        leftEarRaycast.Reset ();
        leftEarRaycast.Shift (features.leftEarRaycastPositionXY);

        centreEarRaycast.Reset ();
        centreEarRaycast.Shift (features.centreEarRaycastPositionXY);

        rightEarRaycast.Reset ();
        rightEarRaycast.Shift (features.rightEarRaycastPositionXY);

        noseRaycast.Reset ();
        noseRaycast.Shift (features.noseRaycastPositionXY);

        mouthRaycast.Reset ();
        mouthRaycast.Shift (features.mouthRaycastPositionXY);

        leftArmRaycast.Reset ();
        leftArmRaycast.Shift (features.leftArmRaycastPositionXY);

        rightArmRaycast.Reset ();
        rightArmRaycast.Shift (features.rightArmRaycastPositionXY);

        leftLegRaycast.Reset ();
        leftLegRaycast.Shift (features.leftLegRaycastPositionXY);

        centreLegRaycast.Reset ();
        centreLegRaycast.Shift (features.centreLegRaycastPositionXY);

        rightLegRaycast.Reset ();
        rightLegRaycast.Shift (features.rightLegRaycastPositionXY);

        backRaycast.Reset ();
        backRaycast.Shift (features.backRaycastPositionXY);

        tailRaycast.Reset ();
        tailRaycast.Shift (features.tailRaycastPositionXY);
    }
    #endregion

    #region MISC_FUNCTIONS

    /// <summary>
    /// Destroys fourteen probe objects; centreLegRaycast is not among them. Afterwards the fields
    /// refer to destroyed objects, so rebuild, shift, reset and save calls can't be used on this
    /// customiser.
    /// </summary>
    public void ClearCustomiser () {
        // Clear Raycasts
        Destroy (leftEyeRaycast.gameObject);
        Destroy (centreEyeRaycast.gameObject);
        Destroy (rightEyeRaycast.gameObject);
        Destroy (leftEarRaycast.gameObject);
        Destroy (centreEarRaycast.gameObject);
        Destroy (rightEarRaycast.gameObject);
        Destroy (noseRaycast.gameObject);
        Destroy (mouthRaycast.gameObject);
        Destroy (leftArmRaycast.gameObject);
        Destroy (rightArmRaycast.gameObject);
        Destroy (leftLegRaycast.gameObject);
        Destroy (rightLegRaycast.gameObject);
        Destroy (backRaycast.gameObject);
        Destroy (tailRaycast.gameObject);
    }

    /// <summary>
    /// Maps an AttachmentType value onto the live instance for that slot and returns its
    /// hasSecondaryColour; any other value returns true. The matching attachment must exist.
    /// </summary>
    public bool AttachmentHasDetailColour (AttachmentType type) {
        switch(type) {
            case AttachmentType.Eyes: {
                    return attachedEyes.hasSecondaryColour;
                }
            case AttachmentType.Ears: {
                    return attachedEars.hasSecondaryColour;
                }
            case AttachmentType.Noses: {
                    return attachedNose.hasSecondaryColour;
                }
            case AttachmentType.Mouths: {
                    return attachedMouth.hasSecondaryColour;
                }
            case AttachmentType.Arms: {
                    return attachedArms.hasSecondaryColour;
                }
            case AttachmentType.Legs: {
                    return attachedLegs.hasSecondaryColour;
                }
            case AttachmentType.Backs: {
                    return attachedBack.hasSecondaryColour;
                }
            case AttachmentType.Tails: {
                    return attachedTail.hasSecondaryColour;
                }
            default:
                return true;
        }
    }

    /// <summary>
    /// Turns each attachment's animator on or off; all eight must exist, as there are no null
    /// checks.
    /// </summary>
    public void SetAttachmentAnimatorsEnabled (bool enable) {
        attachedEyes.SetAnimatorEnabled (enable);
        attachedEars.SetAnimatorEnabled (enable);
        attachedNose.SetAnimatorEnabled (enable);
        attachedMouth.SetAnimatorEnabled (enable);
        attachedArms.SetAnimatorEnabled (enable);
        attachedLegs.SetAnimatorEnabled (enable);
        attachedBack.SetAnimatorEnabled (enable);
        attachedTail.SetAnimatorEnabled (enable);
    }

    /// <summary>
    /// Resets all fifteen probes, including the centre ones, and rebuilds so every attachment is
    /// raycast from its default spot.
    /// </summary>
    public void ResetAttachmentPositions () {
        leftEyeRaycast.Reset ();
        rightEyeRaycast.Reset ();
        centreEyeRaycast.Reset ();
        leftEarRaycast.Reset ();
        centreEarRaycast.Reset ();
        rightEarRaycast.Reset ();
        noseRaycast.Reset ();
        mouthRaycast.Reset ();
        leftArmRaycast.Reset ();
        rightArmRaycast.Reset ();
        leftLegRaycast.Reset ();
        rightLegRaycast.Reset ();
        centreLegRaycast.Reset ();
        backRaycast.Reset ();
        tailRaycast.Reset ();


        OnChangeAttachment ();
    }

    /// <summary>
    /// Clears the references for seven slots; attachedEyes keeps its reference. None of the objects
    /// are destroyed or despawned, so after this ClearAttachments releases only the eyes.
    /// </summary>
    public void RemoveAttachments () {
        attachedEars = null;
        attachedNose = null;
        attachedMouth = null;
        attachedArms = null;
        attachedLegs = null;
        attachedBack = null;
        attachedTail = null;
    }

    #endregion
}
