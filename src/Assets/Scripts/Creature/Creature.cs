/*
 * Runs one arena creature as a coroutine state machine: assigning creatureState asks
 * CanTransitionState, then ExitState kills the old state's Job and EnterState starts the new
 * state's coroutine, and the action coroutines hand back through EndState to Idle.
 * LoadCreatureFromCreatureInfo fills the skills, attributes and level stats and then activates the
 * object. Start and BuildCreature then copy those stats into battleStats and the Maximum* values,
 * pool effect prefabs and size the NavMeshAgent. Player or AI input arrives through
 * CheckSkillCanBeUsed and the ReceiveTarget methods, which pick a move or skill state. Hits go the
 * other way: ApplySkillCollision calls the opponent's ReceiveSkillEffect, which queues knockback
 * and starts one ProcessSkillEffectProperties coroutine per new property, and
 * RemoveSkillEffectProperty later undoes its change. MatchController events bracket each round by
 * refilling dash energy, readying skills, clearing properties and picking who celebrates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fabric;

public abstract class Creature : MonoBehaviour
{
    /// <summary>
    /// One constant with several jobs: it is the distance slack that ends dash, melee and knockback
    /// loops a little before the planned length, the lowest allowed jump time in Evading, and the
    /// seconds-per-unit factor for tweening the height back down after a melee or knockback.
    /// </summary>
    const float _creatureGravity = 0.25f;

    public GameObject targ;

    /// <summary>
    /// Chooses the trigger radius in SetCreatureColliderSize: Normal sets 0.15 and Melee sets 0.2.
    /// Meleeing widens it, and Idle, Celebrating, GettingKnockedBack and Dead set it back to
    /// Normal.
    /// </summary>
    public enum CreatureColliderSize
    {
        Normal,
        Melee
    }

    /// <summary>
    /// States of the machine behind creatureState. EnterState starts a coroutine for each of them,
    /// but knockback, dash, evade, melee and projectile start one only while the round is in
    /// progress. TransitionToMove is only a hop that assigns Moving at once.
    /// </summary>
    public enum CreatureState
    {
        Idle,
        Waiting,
        Moving,
        Resetting,
        GettingKnockedBack,
        Dashing,
        Meleeing,
        Projectiling,
        AreaOfEffecting,
        Evading,
        Walling,
        Shielding,
        Buffing,
        Debuffing,
        TransitionToMove,
        ChargingSuper,
        Celebrating,
        Dead
    }

    #region Attributes
    //Public
    public CreatureTypeAttribute[] attributes;

    //Protected
    protected int creatureIndex;

    //Public
    public bool loadCreature;
    public PlayerInfo playerInfo;
    public CreatureInfo creatureInfo;
    /// <summary>
    /// Stats for this match, rebuilt from creatureInfo.stats in Start. The player's attachment
    /// boosts are added to it, and BuildCreature then sets energy by match type. Damage lowers
    /// energy here, and CheckForDeath and the round-end celebration compare it.
    /// </summary>
    public BattleStats battleStats;
    /// <summary>
    /// Only its cooldownRate is read in the code shown here, as a multiplier on the countdown speed
    /// in RunDownSkillCooldown.
    /// </summary>
    public PlinthEffects plinthEffects;
    /// <summary>
    /// Per-round counters; Resetting sets every one of them back to zero.
    /// </summary>
    public PlinthAmounts plinthAmounts;

    //Arena Controller
    public ArenaController arenaController;

    //Components
    protected Transform _creatureTransform;

    //CreatureAnimator
    protected CreatureAnimator _creatureAnimator;

    //Creature Collider
    public SphereCollider creatureCollider;

    //CreatureEffectsVisual
    public CreatureEffectVisuals creatureEffectsVisuals;

    // movement

    protected LayerMask _navMeshLayerCreatureWalkable;

    //Public
    public bool isPlayerCreature { get; protected set; }
    /// <summary>
    /// Assigned from outside. Idle tracking, every attack coroutine, damage scaling and the
    /// round-end comparison read it without a null check, so it has to be set before a round
    /// begins.
    /// </summary>
    public Creature opponentCreature { get; set; }
    /// <summary>
    /// Taken from the GameObject in Start. Its speed, acceleration and baseOffset are what skill
    /// movement tweens change, and ResetCreatureNavAgentStats writes them back from the Maximum*
    /// fields.
    /// </summary>
    public NavMeshAgent _navAgent { get; protected set; }

    // setup routine
    public Vector3 currentSpawnPosition { get; set; }

    // creature state
    
    protected CreatureState _creatureState;
    /// <summary>
    /// Sole transition path for states except CreatureRoundFinished, which writes the field
    /// directly. A refused request changes nothing. An accepted one that names the current state
    /// runs exit and enter again. For example, setting moveTarget while already Moving kills the
    /// Moving coroutine and starts a new one toward the new target.
    /// </summary>
    public CreatureState creatureState
    {
        get { return _creatureState; }
        set
        {
            // The requested state goes first and the current one second; a false result drops the
            // request silently.
            if (CanTransitionState(value, _creatureState))
            {
                // The old state is exited while the field still holds it, so ExitState kills the
                // Job belonging to the state being left.
                ExitState(_creatureState);
                _creatureState = value;
                // EnterState can assign creatureState itself (TransitionToMove does this), which
                // re-enters this setter with the field already holding the new value.
                EnterState(_creatureState);
            }
        }
    }

    #region CreatureStats
    // creature skills

    protected bool _silencedThroughSkillEffect;
    /// <summary>
    /// Skill being carried out by the running action coroutine. It is set from _selectedSkill or
    /// from skill 0 by the Make… helpers, and EndState sets it back to null. OnTriggerEnter returns
    /// early while it is null, so stray touches between actions apply nothing.
    /// </summary>
    public Skill currentSkill;
    /// <summary>
    /// Index of currentSkill in creatureInfo.skills, also used to store the cooldown Job in
    /// runDownCooldown; MakeCurrentSkillNull puts it back to 0.
    /// </summary>
    protected int _currentSkillID;
    /// <summary>
    /// Skill waiting for input: ReceiveTargetPosition, ReceiveTargetDirection and
    /// ReceiveLineMarkers switch on its medium. DeselectCurrentSkill puts it back to skill 0, or to
    /// a queued AOE after a dash.
    /// </summary>
    protected Skill _selectedSkill;
    protected int _selectedSkillID;
    /// <summary>
    /// Set when an AOE direction launches a dash first. When the dash ends, DeselectCurrentSkill
    /// selects the stored _selectedAOE instead of skill 0 and clears this flag, so the next input
    /// places the AOE.
    /// </summary>
    protected bool _selectAOEafterDash;
    protected Skill _selectedAOE;
    protected int _selectedAOEid;
    /// <summary>
    /// True when GetAttributes finds any Avian-typed skill. Dashing needs it before hopping over an
    /// off-mesh link on an Avian arena.
    /// </summary>
    protected bool _hasAvianSkill;

    // maximums
    protected float _startingEnergy;
    /// <summary>
    /// Attack multiplier for this creature. The opponent reads it to scale the energy damage it
    /// takes in ProcessSkillEffectProperties. AttackPower properties add their change to it and
    /// subtract the same amount when removed.
    /// </summary>
    public float MaximumAttackPower
    {
        get
        {
            return _maximumAttackPower;
        }
        set
        {
            _maximumAttackPower = value;
        }
    }
    /// <summary>
    /// Divides every energy change this creature receives. Example: energy −10, type multiplier 1,
    /// opponent attack 1.5, own defence 1.2 gives −10 × 1.5 / 1.2 = −12.5.
    /// </summary>
    public float MaximumDefencePower
    {
        get
        {
            return _maximumDefencePower;
        }
        set
        {
            _maximumDefencePower = value;
        }
    }
    /// <summary>
    /// Agent speed ceiling, kept at a tenth of the battle movementSpeed stat (13 becomes 1.3).
    /// Moving writes it to the agent every frame, and ResetCreatureNavAgentStats restores it after
    /// skills change the agent speed.
    /// </summary>
    public float MaximumSpeed
    {
        get
        {
            return _maximumSpeed;
        }
        set
        {
            _maximumSpeed = value;
        }
    }
    /// <summary>
    /// Agent acceleration ceiling, copied unscaled from battle movementAcceleration.
    /// SetMaximumNavAgentStats writes it through this setter.
    /// </summary>
    public float MaximumAcceleration
    {
        get
        {
            return _maximumAcceleration;
        }
        set
        {
            _maximumAcceleration = value;
        }
    }
    public float MaximumBaseOffset
    {
        get
        {
            return _baseMeshOffset;
        }
        set
        {
            _maximumBaseOffset = value;
        }
    }
    /// <summary>
    /// Camouflage as a fraction on a 0 to 1 scale. The thresholds in the CamouflagePercentage case
    /// turn it into a choice of material.
    /// </summary>
    public float MaximumCamouflagePercentage
    {
        get
        {
            return _maximumCamouflagePercentage;
        }
        set
        {
            _maximumCamouflagePercentage = value;
        }
    }
    /// <summary>
    /// Dash-bar refill per second in ProcessDashEnergy: at 25 an empty bar of 100 is full again
    /// after 4 s.
    /// </summary>
    public float MaximumAgilityRate
    {
        get
        {
            return _maximumAgilityRate;
        }
        set
        {
            _maximumAgilityRate = value;
        }
    }
    /// <summary>
    /// Multiplies the cooldown countdown speed in RunDownSkillCooldown, together with the plinth
    /// cooldownRate.
    /// </summary>
    public float MaximumCooldownRate
    {
        get
        {
            return _maximumCooldownRate;
        }
        set
        {
            _maximumCooldownRate = value;
        }
    }

    /// <summary>
    /// Backing fields for the Maximum* properties. SetMaximumStatValues seeds them once while the
    /// creature is built. Skill effect properties shift them by actualChangeAmount, and
    /// ResetCreatureNavAgentStats pushes speed, acceleration and offset back onto the agent.
    /// </summary>
    protected float _maximumAttackPower;
    protected float _maximumDefencePower;
    protected float _maximumSpeed;
    float _maximumAcceleration;
    /// <summary>
    /// Resting height that GetBaseOffset derives from the mesh bounds and leg height. Resetting
    /// copies it back into _maximumBaseOffset every round.
    /// </summary>
    float _baseMeshOffset;
    /// <summary>
    /// Height the agent is returned to after a tween. SetMaximumBaseOffSet moves it up or down, and
    /// ResetCreatureNavAgentStats applies it.
    /// </summary>
    float _maximumBaseOffset;
    float _maximumCamouflagePercentage;
    float _maximumAgilityRate;
    float _maximumCooldownRate;

    /// <summary>
    /// LeanTween ids. They let one tween, usually height, be cancelled with
    /// LeanTween.cancel(gameObject, id) while the others keep running; a plain
    /// LeanTween.cancel(gameObject) stops them all.
    /// </summary>
    protected int _speedTweenID;
    protected int _accelerationTweenID;
    protected int _heightTweenID;
    #endregion

    //Public Movement
    #region PublicCreatureMovement
    public virtual Vector3 moveTarget
    {
        get { return _moveTarget; }
        set
        {
            // The target is stored even when the state change below is refused, for example during
            // a dash, knockback or evade. The next Moving state will read it.
            _moveTarget = value;
            creatureState = CreatureState.Moving;
        }
    }
    #endregion

    //Protected Movement
    #region ProtectedCreatureMovement
    protected Vector3 _moveTarget;

    // generic action- moving, melee etc. until this reaches destination
    protected Vector3 _movementTarget;

    //Attack Movement Variables
    protected Vector3 _tempMovementTarget;
    /// <summary>
    /// Facing worked out by SetUpMovement for the current skill; RotateCreatureAttack slerps toward
    /// it while _movementAngle is above 10 degrees.
    /// </summary>
    protected Quaternion _movementRotation;
    /// <summary>
    /// Degrees still to turn toward _movementRotation. RotateCreatureAttack updates it, and the
    /// projectile aim wait loop watches it.
    /// </summary>
    protected float _movementAngle;
    //Velocity = Actual speed
    protected float _currentVelocity;
    #endregion

    //Skill Targets
    #region CreatureSkillMovement
    //Projectile
    protected Vector3 _projectileTarget;

    //Evade
    protected Vector3 _evadeTarget;

    //Area Of Effect
    protected Vector3 _aoEtarget;

    //For Area of Effects and Walls, save the position of the target/Avoid any consitency issues from the target moving for a multi-part effect
    protected Vector3 _currentMoveTarget;

    //Dash
    protected Vector3 _dashDirection;

    //Knockback
    protected Vector3 _knockbackTarget;
    /// <summary>
    /// Point the knocking hit came from. If the knockback ends in death, the creature turns to face
    /// it, and the fall test probes in the direction away from it.
    /// </summary>
    protected Vector3 _knockbackOrigin;
    #endregion

    //Status Variables
    #region StatusVariables
    protected int _bounceCounter;
    protected float _skillEffectPropertyTimer;
    /// <summary>
    /// Passed to the animator's StartDeath. Idle and Moving set it true when energy runs out in
    /// place. After a fatal knockback it is true only when a navmesh raycast 1.5 units away from
    /// the hit meets an edge.
    /// </summary>
    protected bool _diedOnTheSpot;
    #endregion

    //Public
    public bool celebrateTowardsCamera;

    //Skill Meshes
    // creature's mesh
    public GameObject creatureMesh;
    /// <summary>
    /// Filled in BuildCreature from the shape customiser. Camouflage and the outline swap its
    /// material, and _defaultBaseShapeMaterial restores it.
    /// </summary>
    public SkinnedMeshRenderer _creatureRenderer;

    //Materials
    //Default Creature Material
    protected Material _defaultBaseShapeMaterial;

    /// <summary>
    /// Camouflage materials for 25, 50, 75 and 100 per cent, put on the body and every collected
    /// attachment renderer together. _outlineMaterial is used the same way by AddOutline.
    /// </summary>
    public Material _camoMaterial25;
    public Material _camoMaterial50;
    public Material _camoMaterial75;
    public Material _camoMaterial100;
    public Material _outlineMaterial;

    //Energy Slider
    public UnityEngine.UI.Slider creatureEnergySlider;
    public UnityEngine.UI.Image creatureEnergyFill;
    /// <summary>
    /// Trails the main energy slider. After instant damage it waits 0.25 s and then eases down, so
    /// the chunk just lost stays visible for a moment. Its fill is hidden while damage over time
    /// runs.
    /// </summary>
    public UnityEngine.UI.Slider creatureEnergyShockSlider;

    //Dash Energy
    protected float dashEnergyAmount;
    /// <summary>
    /// Full dash bar. A dash longer than 0.3 units costs currentSkill.energyCost, and
    /// ProcessDashEnergy refills the bar at MaximumAgilityRate per second.
    /// </summary>
    protected float dashBarMax = 100f;
    /// <summary>
    /// Set when the bar reaches zero or by WingClipHelperStart, and cleared once the bar is full.
    /// While it is set, dashes use the exhausted movement profile and cost nothing, and AOE
    /// directions no longer launch a dash.
    /// </summary>
    protected bool exhaustedDash;
    protected float dashVelocity;
    protected float dashBarDangerZone;

    //creature name

    public UnityEngine.UI.Text creatureNameText;

    //Public
    public bool godMode;

    //Attachment
    public ShapeCustomiser shapeCustomiser;
    #endregion

    #region Framework Classes
    // behaviours
    protected Job idle;
    protected Job waiting;
    protected Job moving;
    protected Job resetting;
    protected Job useSkill;
    /// <summary>
    /// One slot per skill, sized in Start. Each action coroutine stores its cooldown Job at
    /// _currentSkillID, so the round-end handler can kill the Jobs for slots 1 and above.
    /// </summary>
    protected Job[] runDownCooldown;
    protected Job gettingKnockedBack;
    protected Job beingConfused;
    protected Job dashing;
    protected Job evading;
    protected Job meleeing;
    protected Job projectiling;
    protected Job areaOfEffecting;
    protected Job walling;
    protected Job shielding;
    protected Job buffing;
    protected Job debuffing;
    protected Job chargingSuper;
    protected Job waitingToCelebrate;
    protected Job celebrating;
    /// <summary>
    /// Never restarted in place: each caller kills the old Job and creates a new ProcessDashEnergy,
    /// so the refill starts from the current bar value.
    /// </summary>
    protected Job processDashEnergy;
    protected Job dead;
    /// <summary>
    /// Holds only the most recently started property coroutine. Each new property overwrites it,
    /// and earlier coroutines keep running on their own.
    /// </summary>
    protected Job effectProperty;
    #endregion

    #region Data Classes
    //Public
    public List<SkillEffectProperty> activeSkillEffectProperties = new List<SkillEffectProperty>();
    /// <summary>
    /// Kept parallel to activeSkillEffectProperties, index for index. While an IDhash is listed, a
    /// second property with that hash is ignored, so repeated hits neither stack nor extend the
    /// first one.
    /// </summary>
    public List<int> activeSkillEffectPropertiesIDs = new List<int>();
    #endregion


    #region SkillEffectClasses
    //Protected
    protected List<SkillEffectShield> _activeShields = new List<SkillEffectShield>();
    #endregion


    #region CreatureClasses
    //Protected
    //skill
    protected CreatureMovement _currentCreatureMovement = new CreatureMovement();
    #endregion

    /// <summary>
    /// Both lists are filled together in GetAttachmentRenderes. Entry i of _attachmentMaterials is
    /// the material that entry i of _attachmentMeshRenderers had, which is what RemoveOutline and
    /// camouflage removal put back.
    /// </summary>
    protected List<MeshRenderer> _attachmentMeshRenderers = new List<MeshRenderer>();
    protected List<Material> _attachmentMaterials = new List<Material>();

    #region Wait For Seconds
    //frequently used wait for second values

    protected WaitForSeconds _shockSliderWait = new WaitForSeconds(0.25f);
    #endregion

    /// <summary>
    /// Wall anchor objects. ReceiveLineMarkers fills it from line markers, or Walling fills it from
    /// an AutoWall preset. Walling consumes and clears it, and Resetting clears it again.
    /// </summary>
    protected List<GameObject> _creatureWall = new List<GameObject>();


    /// <summary>
    /// Hooks the four static MatchController round events. OnDisable removes the same four
    /// handlers, so a disabled creature stops reacting to round changes.
    /// </summary>
    protected virtual void OnEnable()
    {
        MatchController.onStartRound += MatchController_onStartRound;
        MatchController.onEndRound += MatchController_onRoundEnd;
        MatchController.onResetForNextRound += MatchController_onResetForNextRound;
        MatchController.onPostMatch += MatchController_onPostMatch;
    }

    //"Awake is used to initialize any variables or game state before the game starts"
    protected virtual void Awake()
    {
        // Falls back to a scene search when no ArenaController was assigned;
        // LoadCreatureFromCreatureInfo repeats the same fallback.
        if (!arenaController)
            arenaController = FindObjectOfType<ArenaController>();
        shapeCustomiser.attachmentCustomiser.RotateRaycastPoints();
    }
    
    //"Start is called on the frame when a script is enabled just before any of the Update methods are called the first time"
    protected virtual void Start()
    {
        //set creature reference
        _creatureTransform = transform;
        // Stored so ResetCreatureForNextRound can warp back here between rounds.
        currentSpawnPosition = transform.position;

        // Registers the skill effect prefabs with TrashMan before any skill can fire, so spawns in
        // the action coroutines use a preallocated bin.
        SendSkillEffectsToObjectPool();

        _navAgent = GetComponent<NavMeshAgent>();

        if (creatureInfo != null)
        {
            // Starting point of battle stats. BuildCreature later adds the player's attachment
            // boosts and overwrites energy according to match type.
            battleStats = new BattleStats(creatureInfo.stats);
        }

        // The trigger stays off until GetAttachmentRenderes has run at the end of the frame, so
        // OnTriggerEnter cannot fire on a half-built creature.
        creatureCollider.enabled = false;

        // Mesh, materials and agent limits are built in the BuildCreature coroutine, run through a
        // Job.
        new Job(BuildCreature(), true);

        _currentVelocity = _navAgent.velocity.magnitude;
        _creatureAnimator = GetComponent<CreatureAnimator>();

        // The array has the same length as skills, so index 0 (the walk skill) gets a slot too,
        // although the round-end handler only kills slots 1 and above.
        runDownCooldown = new Job[creatureInfo.skills.Length];
        // Placeholder refill Job; MatchController_onStartRound kills it and creates a fresh one
        // each round.
        processDashEnergy = new Job(ProcessDashEnergy(), false);
        dashBarDangerZone = creatureInfo.skills[0].energyCost;

        // Waiting is always accepted by CanTransitionState; the round-start event moves the
        // creature on to Idle.
        creatureState = CreatureState.Waiting;
        SetCreatureColliderSize(CreatureColliderSize.Normal);

        // Skill 0, loaded from database id 1 in LoadCreatureFromCreatureInfo, is the default
        // selection, and a dash uses it when no other skill is current.
        _selectedSkill = creatureInfo.skills[0];
        _currentSkillID = 0;

        // Outside Career matches the sliders show energy. In Career the player creature shows
        // careerEnergy and writes its career values into the match's first player creature entry.
        // The Career opponent falls through to energy like every other case.
        if (arenaController.matchInfo.matchType != MatchType.Career)
        {
            creatureEnergySlider.maxValue = creatureInfo.stats.energy;
            creatureEnergyShockSlider.maxValue = creatureInfo.stats.energy;
            creatureEnergySlider.value = battleStats.energy;
            creatureEnergyShockSlider.value = battleStats.energy;
        }
        else if (isPlayerCreature)
        {
            arenaController.matchInfo.playerCreatures[0].stats.careerEnergyMax = creatureInfo.stats.careerEnergyMax;
            creatureEnergySlider.maxValue = creatureInfo.stats.careerEnergyMax;
            creatureEnergyShockSlider.maxValue = creatureInfo.stats.careerEnergyMax;
            arenaController.matchInfo.playerCreatures[0].stats.careerEnergy = creatureInfo.stats.careerEnergy;
            creatureEnergySlider.value = battleStats.careerEnergy;
            creatureEnergyShockSlider.value = battleStats.careerEnergy;
        }
        else
        {
            creatureEnergySlider.maxValue = creatureInfo.stats.energy;
            creatureEnergyShockSlider.maxValue = creatureInfo.stats.energy;
            creatureEnergySlider.value = battleStats.energy;
            creatureEnergyShockSlider.value = battleStats.energy;
        }

        // Colours the fill from the slider values set just above.
        UpdateCreatureEnergyColour();

        creatureNameText.text = creatureInfo.creatureName;
    }

    /// <summary>
    /// Order matters: the shape must be loaded before the renderer and its material are read, and
    /// the material must be captured before SetMaterialBoostLevels writes _Boost. Attachment boosts
    /// must be in battleStats before SetMaximumStatValues copies them, and the agent limits come
    /// from those maxima. Energy is set by match type only after the boosts, and _startingEnergy
    /// records the result.
    /// </summary>
    IEnumerator BuildCreature()
    {
        shapeCustomiser.LoadShape(creatureInfo);
        shapeCustomiser.attachmentCustomiser.InitialiseColours();
        shapeCustomiser.attachmentCustomiser.LoadFeatures(creatureInfo, arenaController.cblManager.attachmentDatabase);
        _creatureRenderer = shapeCustomiser.GetComponent<SkinnedMeshRenderer>();
        _defaultBaseShapeMaterial = _creatureRenderer.material;
        // GetBaseOffset also enables the agent, after baseOffset is set from the measured height.
        GetBaseOffset();
        shapeCustomiser.ClearCustomiser();
        shapeCustomiser.GetComponent<Collider>().enabled = false;
        _creatureAnimator.FindAttachments();
        _creatureAnimator.StartIdle();
        new Job(GetAttachmentRenderes(), true);
        SetMaterialBoostLevels();

        // Only the player creature adds attachment stats; the opponent keeps the values
        // SetCreatureLevels produced.
        if (isPlayerCreature) { ApplyAttachmentStatBoosts(); }

        SetMaximumStatValues();

        // Agent limits start at the maxima: speed is movementSpeed / 10, so a level 5 player (13)
        // moves at 1.3.
        _navAgent.speed = _maximumSpeed;
        _navAgent.acceleration = _maximumAcceleration;
        // Off-mesh links are not crossed automatically. Dashing turns this on only for the avian
        // hop, and ResetCreatureNavAgentStats turns it back off.
        _navAgent.autoTraverseOffMeshLink = false;


        // Career sets the player's energy to careerEnergy and leaves the opponent's as it is;
        // Battle sets it to stats.energy. Both overwrite any energy added by attachments just
        // before, so those energy boosts last only in other match types.
        if (arenaController.matchInfo.matchType == MatchType.Career)
        {
            if (isPlayerCreature)
            {
                battleStats.energy = creatureInfo.stats.careerEnergy;
            }
        }
        else if (arenaController.matchInfo.matchType == MatchType.Battle)
        {
            battleStats.energy = creatureInfo.stats.energy;
        }

        // ResetCreatureEnergyLevel with ResetToStart restores this value between rounds.
        _startingEnergy = battleStats.energy;

        yield return null;
    }

    /// <summary>
    /// Waits for the end of the frame so attachments loaded earlier this frame sit under the
    /// customiser. It then collects every MeshRenderer beneath children tagged Arm, Leg, Back,
    /// Tail, Mouth or Ear; other tags are ignored. Reading .material gives each renderer its own
    /// material instance, and that instance is what camouflage and outline later replace and
    /// restore.
    /// </summary>
    IEnumerator GetAttachmentRenderes()
    {
        yield return new WaitForEndOfFrame();

        // A direct child named "Creature Customiser" is required: Find returns null without one,
        // and .gameObject then throws.
        GameObject _creatureCustomiser = transform.Find("Creature Customiser").gameObject;

        foreach (Transform child in _creatureCustomiser.transform)
        {
            if (child.gameObject.CompareTag("Attachment_Arm"))
            {
                MeshRenderer[] _tempMeshRendererArray = child.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < _tempMeshRendererArray.Length; i++)
                {
                    _attachmentMeshRenderers.Add(_tempMeshRendererArray[i]);
                    _attachmentMaterials.Add(_tempMeshRendererArray[i].material);
                }
            }
            if (child.gameObject.CompareTag("Attachment_Leg"))
            {
                MeshRenderer[] _tempMeshRendererArray = child.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < _tempMeshRendererArray.Length; i++)
                {
                    _attachmentMeshRenderers.Add(_tempMeshRendererArray[i]);
                    _attachmentMaterials.Add(_tempMeshRendererArray[i].material);
                }
            }
            if (child.gameObject.CompareTag("Attachment_Back"))
            {
                MeshRenderer[] _tempMeshRendererArray = child.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < _tempMeshRendererArray.Length; i++)
                {
                    _attachmentMeshRenderers.Add(_tempMeshRendererArray[i]);
                    _attachmentMaterials.Add(_tempMeshRendererArray[i].material);
                }
            }
            if (child.gameObject.CompareTag("Attachment_Tail"))
            {
                MeshRenderer[] _tempMeshRendererArray = child.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < _tempMeshRendererArray.Length; i++)
                {
                    _attachmentMeshRenderers.Add(_tempMeshRendererArray[i]);
                    _attachmentMaterials.Add(_tempMeshRendererArray[i].material);
                }
            }
            if (child.gameObject.CompareTag("Attachment_Mouth"))
            {
                MeshRenderer[] _tempMeshRendererArray = child.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < _tempMeshRendererArray.Length; i++)
                {
                    _attachmentMeshRenderers.Add(_tempMeshRendererArray[i]);
                    _attachmentMaterials.Add(_tempMeshRendererArray[i].material);
                }
            }
            if (child.gameObject.CompareTag("Attachment_Ear"))
            {
                MeshRenderer[] _tempMeshRendererArray = child.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < _tempMeshRendererArray.Length; i++)
                {
                    _attachmentMeshRenderers.Add(_tempMeshRendererArray[i]);
                    _attachmentMaterials.Add(_tempMeshRendererArray[i].material);
                }
            }
        }

        // Enabling the trigger here is what allows OnTriggerEnter to start firing after Start
        // switched it off.
        creatureCollider.enabled = true;

        yield return null;
    }

    /// <summary>
    /// Writes the shader float _Boost: the body gets arenaController.creatureMaterialBoost, and
    /// each collected attachment material gets attachmentMaterialBoost.
    /// </summary>
    void SetMaterialBoostLevels()
    {
        _defaultBaseShapeMaterial.SetFloat("_Boost", arenaController.creatureMaterialBoost);

        for (int i = 0; i < _attachmentMaterials.Count; i++)
        {
            _attachmentMaterials[i].SetFloat("_Boost", arenaController.attachmentMaterialBoost);
        }
    }

    /// <summary>
    /// Works out the agent's resting height from the body mesh plus a leg allowance and applies it.
    /// </summary>
    void GetBaseOffset()
    {
        MeshCollider _tempCollider = shapeCustomiser.GetComponent<MeshCollider>();
        _tempCollider.enabled = true;
        // A disabled collider reports empty bounds, so the mesh collider is switched on just to
        // measure and then off again. A body 2.16 high gives 1.0.
        _baseMeshOffset = _tempCollider.bounds.size.y / 2.16f;
        _tempCollider.enabled = false;

        float _legOffset = shapeCustomiser.attachmentCustomiser.attachedLegs.GetComponent<AttachmentLegHeight>().legOffset;

        // The leg allowance grows with legsScale at 1 or above and shrinks below 1. With legOffset
        // 0.3 and scale 1.2: 0.3 × (1.2 + 2 × 0.3) = 0.54. With scale 0.6: 0.3 × (0.6 − 1 × 0.3) =
        // 0.09.
        if (creatureInfo.features.legsScale >= 1f)
        {
            _legOffset = _legOffset * (creatureInfo.features.legsScale + ((creatureInfo.features.legsScale / 0.6f) * _legOffset));
        }
        else
        {
            _legOffset = _legOffset * (creatureInfo.features.legsScale - ((creatureInfo.features.legsScale / 0.6f) * _legOffset));
        }

        _baseMeshOffset = _baseMeshOffset + _legOffset;
        // The same height becomes the resting maximum and the agent's current offset before the
        // agent is enabled.
        _maximumBaseOffset = _baseMeshOffset;
        _navAgent.baseOffset = _maximumBaseOffset;
        _navAgent.enabled = true;
    }

    /// <summary>
    /// Called with the object still inactive or before Start. Each skill slot gets its own
    /// Instantiate copy of the database asset, so runtime flags such as hasCooledDown and
    /// isSilenced change the copy. creatureInfo.skills must already have at least
    /// skillIndices.Length slots.
    /// </summary>
    public void LoadCreatureFromCreatureInfo(CreatureInfo info, SkillDatabase skillDatabase)
    {
        creatureInfo = info;

        if (!arenaController)
            arenaController = FindObjectOfType<ArenaController>();

        // add default walk cycle skill
        creatureInfo.skills[0] = (Skill)Instantiate(skillDatabase.FindSkill(1));

        // Starts at 1 because slot 0 was filled above, so skillIndices[0] is never read.
        for (int i = 1; i < creatureInfo.skillIndices.Length; i++)
        {
            int skillIndexNo = creatureInfo.skillIndices[i];

            // Try-before-you-buy matches fill every slot from 1 up with info.skillToTry, whatever
            // skillIndices holds.
            if (arenaController.matchInfo.matchType == MatchType.TryBeforeYouBuy)
            {
                creatureInfo.skills[i] = (Skill)Instantiate(skillDatabase.FindSkill(info.skillToTry));
            }
            else
            {
                creatureInfo.skills[i] = (Skill)Instantiate(skillDatabase.FindSkill(skillIndexNo));
            }
        }

        // GetAttributes needs the instantiated skill types. SetCreatureLevels branches on
        // isPlayerCreature, which must be set before this call.
        GetAttributes();
        SetCreatureLevels();

        // Activating the object triggers OnEnable and then Awake and Start, which read everything
        // set above.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds the stats of each Attachment component under creatureMesh to battleStats. Example: two
    /// attachments with attackPower 0.1 turn 1.2 into 1.4. Camouflage is not summed.
    /// </summary>
    void ApplyAttachmentStatBoosts()
    {
        var allAttachedAttachments = creatureMesh.GetComponentsInChildren(typeof(Attachment));

        foreach (Attachment attachment in allAttachedAttachments)
        {
            battleStats.energy = battleStats.energy + attachment.battleStats.energy;
            battleStats.attackPower = battleStats.attackPower + attachment.battleStats.attackPower;
            battleStats.defencePower = battleStats.defencePower + attachment.battleStats.defencePower;
            battleStats.movementSpeed = battleStats.movementSpeed + attachment.battleStats.movementSpeed;
            battleStats.movementAcceleration = battleStats.movementAcceleration + attachment.battleStats.movementAcceleration;
            battleStats.agilityRate = battleStats.agilityRate + attachment.battleStats.agilityRate;
            battleStats.cooldownRate = battleStats.cooldownRate + attachment.battleStats.cooldownRate;
        }
    }

    /// <summary>
    /// Seeds the Maximum* values from battleStats; later skill effects shift these values, and
    /// battleStats stays as it is.
    /// </summary>
    void SetMaximumStatValues()
    {
        _maximumAttackPower = battleStats.attackPower;
        _maximumDefencePower = battleStats.defencePower;
        // Stored at a tenth of the stat: 13 becomes 1.3, the scale the NavMeshAgent speed uses.
        _maximumSpeed = (float)battleStats.movementSpeed / 10;
        _maximumAcceleration = battleStats.movementAcceleration;
        _maximumCamouflagePercentage = battleStats.camouflagePercentage;
        _maximumAgilityRate = battleStats.agilityRate;
        _maximumCooldownRate = battleStats.cooldownRate;
    }

    #region Creature Set Up
    /// <summary>
    /// Works out the creature's type profile from its skills. Every skill except slot 0 adds an
    /// equal share to its type, so the shares total 1. Example: five skills, where slots 1 to 4 are
    /// Hydro, Hydro, Rock and Ice, give Hydro 0.5, Rock 0.25 and Ice 0.25.
    /// </summary>
    public void GetAttributes()
    {
        //calculate attributes
        //Attribute values sum to 1, determined by the traits they have
        //key use of creature info
        //type, value pairs

        //fill in trait values
        List<CreatureTypeAttribute> traits = new List<CreatureTypeAttribute>();

        // Length minus one because slot 0 is left out of the count.
        float traitAmount = (1 / ((float)creatureInfo.skills.Length - 1));

        for (int i = 1; i < creatureInfo.skills.Length; i++)
        {
            SkillEffectType type = creatureInfo.skills[i].skillType;

            //Check it doesn't already exist
            bool found = false;

            // Linear search over the few entries so far; a type already present gets another share
            // instead of a second entry, which keeps one entry per type for GetValueOfAttribute.
            for (int traitIndex = 0; traitIndex < traits.Count; traitIndex++)
            {
                if (traits[traitIndex].type == type)
                {
                    traits[traitIndex].value += traitAmount;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                continue;
            }

            traits.Add(new CreatureTypeAttribute(type, traitAmount));
        }

        // attributes is replaced as a whole, so calling this again after the skills change
        // rebuilds it.
        attributes = traits.ToArray();

        // Multiplier 1 returns the raw share, so a single Avian skill is enough to set
        // _hasAvianSkill.
        var tempAvian = GetValueOfAttribute(SkillEffectType.Avian, 1f);

        if (tempAvian > 0f)
        {
            _hasAvianSkill = true;
        }
    }

    /// <summary>
    /// Turns 0 to 10 levels into stats by table: energy is 100 plus 10 per level, attack and
    /// defence are 1.0 plus 0.1 per level, and speed and acceleration rise by 1 per level. Level 3
    /// gives energy 130 and attack 1.3. A level outside 0 to 10 matches no case and leaves that
    /// stat untouched.
    /// </summary>
    public void SetCreatureLevels()
    {
        switch (creatureInfo.stats.energyLevel)
        {
            case 0:
                creatureInfo.stats.energy = 100;
                break;

            case 1:
                creatureInfo.stats.energy = 110;
                break;

            case 2:
                creatureInfo.stats.energy = 120;
                break;

            case 3:
                creatureInfo.stats.energy = 130;
                break;

            case 4:
                creatureInfo.stats.energy = 140;
                break;

            case 5:
                creatureInfo.stats.energy = 150;
                break;

            case 6:
                creatureInfo.stats.energy = 160;
                break;

            case 7:
                creatureInfo.stats.energy = 170;
                break;

            case 8:
                creatureInfo.stats.energy = 180;
                break;

            case 9:
                creatureInfo.stats.energy = 190;
                break;

            case 10:
                creatureInfo.stats.energy = 200;
                break;
        }

        switch (creatureInfo.stats.attackLevel)
        {
            case 0:
                creatureInfo.stats.attackPower = 1f;
                break;

            case 1:
                creatureInfo.stats.attackPower = 1.1f;
                break;

            case 2:
                creatureInfo.stats.attackPower = 1.2f;
                break;

            case 3:
                creatureInfo.stats.attackPower = 1.3f;
                break;

            case 4:
                creatureInfo.stats.attackPower = 1.4f;
                break;

            case 5:
                creatureInfo.stats.attackPower = 1.5f;
                break;

            case 6:
                creatureInfo.stats.attackPower = 1.6f;
                break;

            case 7:
                creatureInfo.stats.attackPower = 1.7f;
                break;

            case 8:
                creatureInfo.stats.attackPower = 1.8f;
                break;

            case 9:
                creatureInfo.stats.attackPower = 1.9f;
                break;

            case 10:
                creatureInfo.stats.attackPower = 2f;
                break;

        }

        switch (creatureInfo.stats.defenceLevel)
        {
            case 0:
                creatureInfo.stats.defencePower = 1f;
                break;

            case 1:
                creatureInfo.stats.defencePower = 1.1f;
                break;

            case 2:
                creatureInfo.stats.defencePower = 1.2f;
                break;

            case 3:
                creatureInfo.stats.defencePower = 1.3f;
                break;

            case 4:
                creatureInfo.stats.defencePower = 1.4f;
                break;

            case 5:
                creatureInfo.stats.defencePower = 1.5f;
                break;

            case 6:
                creatureInfo.stats.defencePower = 1.6f;
                break;

            case 7:
                creatureInfo.stats.defencePower = 1.7f;
                break;

            case 8:
                creatureInfo.stats.defencePower = 1.8f;
                break;

            case 9:
                creatureInfo.stats.defencePower = 1.9f;
                break;

            case 10:
                creatureInfo.stats.defencePower = 2f;
                break;
        }

        // The player starts at speed 8 and acceleration 4, the opponent at 7 and 3, so the
        // opponent is one step slower in both at every level: level 5 is 13/9 for the player and
        // 12/8 otherwise.
        if (isPlayerCreature)
        {
            switch (creatureInfo.stats.speedAndAccelerationLevel)
            {
                case 0:
                    creatureInfo.stats.movementSpeed = 8;
                    creatureInfo.stats.movementAcceleration = 4;
                    break;

                case 1:
                    creatureInfo.stats.movementSpeed = 9;
                    creatureInfo.stats.movementAcceleration = 5;
                    break;

                case 2:
                    creatureInfo.stats.movementSpeed = 10;
                    creatureInfo.stats.movementAcceleration = 6;
                    break;

                case 3:
                    creatureInfo.stats.movementSpeed = 11;
                    creatureInfo.stats.movementAcceleration = 7;
                    break;

                case 4:
                    creatureInfo.stats.movementSpeed = 12;
                    creatureInfo.stats.movementAcceleration = 8;
                    break;

                case 5:
                    creatureInfo.stats.movementSpeed = 13;
                    creatureInfo.stats.movementAcceleration = 9;
                    break;

                case 6:
                    creatureInfo.stats.movementSpeed = 14;
                    creatureInfo.stats.movementAcceleration = 10;
                    break;

                case 7:
                    creatureInfo.stats.movementSpeed = 15;
                    creatureInfo.stats.movementAcceleration = 11;
                    break;

                case 8:
                    creatureInfo.stats.movementSpeed = 16;
                    creatureInfo.stats.movementAcceleration = 12;
                    break;

                case 9:
                    creatureInfo.stats.movementSpeed = 17;
                    creatureInfo.stats.movementAcceleration = 13;
                    break;

                case 10:
                    creatureInfo.stats.movementSpeed = 18;
                    creatureInfo.stats.movementAcceleration = 14;
                    break;

            }
        }
        else
        {
            switch (creatureInfo.stats.speedAndAccelerationLevel)
            {
                case 0:
                    creatureInfo.stats.movementSpeed = 7;
                    creatureInfo.stats.movementAcceleration = 3;
                    break;

                case 1:
                    creatureInfo.stats.movementSpeed = 8;
                    creatureInfo.stats.movementAcceleration = 4;
                    break;

                case 2:
                    creatureInfo.stats.movementSpeed = 9;
                    creatureInfo.stats.movementAcceleration = 5;
                    break;

                case 3:
                    creatureInfo.stats.movementSpeed = 10;
                    creatureInfo.stats.movementAcceleration = 6;
                    break;

                case 4:
                    creatureInfo.stats.movementSpeed = 11;
                    creatureInfo.stats.movementAcceleration = 7;
                    break;

                case 5:
                    creatureInfo.stats.movementSpeed = 12;
                    creatureInfo.stats.movementAcceleration = 8;
                    break;

                case 6:
                    creatureInfo.stats.movementSpeed = 13;
                    creatureInfo.stats.movementAcceleration = 9;
                    break;

                case 7:
                    creatureInfo.stats.movementSpeed = 14;
                    creatureInfo.stats.movementAcceleration = 10;
                    break;

                case 8:
                    creatureInfo.stats.movementSpeed = 15;
                    creatureInfo.stats.movementAcceleration = 11;
                    break;

                case 9:
                    creatureInfo.stats.movementSpeed = 16;
                    creatureInfo.stats.movementAcceleration = 12;
                    break;

                case 10:
                    creatureInfo.stats.movementSpeed = 17;
                    creatureInfo.stats.movementAcceleration = 13;
                    break;
            }
        }
    }

    #region Creature Object Pooling
    /// <summary>
    /// Registers each skill's cast and hit effect prefab with TrashMan. A bin is made only when
    /// none exists for the prefab, so a prefab shared by several skills or already registered
    /// elsewhere is set up once. Creating the bin also loads the effect's audio, and the prefab's
    /// maxSceneInstances sets how many copies are preallocated.
    /// </summary>
    public void SendSkillEffectsToObjectPool()
    {
        for (int i = 0; i < creatureInfo.skills.Length; i++)
        {

            // Skills with skillID 0 register no effects.
            if (creatureInfo.skills[i].skillID != 0)
            {
                // Each bin is preallocated from the prefab's SkillEffect.maxSceneInstances, so a
                // prefab needs a SkillEffect component.
                if (TrashMan.recycleBinForGameObject(creatureInfo.skills[i].castSkillEffect) == null)
                {
                    TrashManRecycleBin _objectToBeRecycled = new TrashManRecycleBin();
                    _objectToBeRecycled.prefab = creatureInfo.skills[i].castSkillEffect;
                    SkillEffect _objectToBeRecycledScript = _objectToBeRecycled.prefab.GetComponent<SkillEffect>();
                    _objectToBeRecycledScript.LoadSkillEffectAudio();
                    _objectToBeRecycled.instancesToPreallocate = _objectToBeRecycledScript.maxSceneInstances;
                    TrashMan.manageRecycleBin(_objectToBeRecycled);
                }

                if (TrashMan.recycleBinForGameObject(creatureInfo.skills[i].hitSkillEffect) == null)
                {
                    TrashManRecycleBin _objectToBeRecycled = new TrashManRecycleBin();
                    _objectToBeRecycled.prefab = creatureInfo.skills[i].hitSkillEffect;
                    SkillEffect _objectToBeRecycledScript = _objectToBeRecycled.prefab.GetComponent<SkillEffect>();
                    _objectToBeRecycledScript.LoadSkillEffectAudio();
                    _objectToBeRecycled.instancesToPreallocate = _objectToBeRecycledScript.maxSceneInstances;
                    TrashMan.manageRecycleBin(_objectToBeRecycled);
                }
            }
        }
    }
    #endregion
    #endregion
    #region Creature State Machine Entry/Exit Functions
    /// <summary>
    /// Each branch stores its Job in the field ExitState kills. The round-gated branches do nothing
    /// outside RoundInProgress, yet the state field has already changed. The creature then stays in
    /// that state with no coroutine until something else assigns creatureState.
    /// </summary>
    void EnterState(CreatureState stateEntered)
    {
        switch (stateEntered)
        {
            case CreatureState.Idle:
                idle = new Job(Idle(),true);
                _creatureAnimator.StartIdle();
                break;
            case CreatureState.Waiting:
                waiting = new Job(Waiting(), true);
                break;
            case CreatureState.Moving:
                moving = new Job(Moving(),true);
                break;
            case CreatureState.Resetting:
                resetting = new Job(Resetting(),true);
                _creatureAnimator.StartIdle();
                break;
            case CreatureState.Celebrating:
                celebrating = new Job(Celebrating(), true);
                _creatureAnimator.StartVictory();
                break;
            case CreatureState.GettingKnockedBack:
                // if the shock has knocked them out then don't start it, 
                // or we'll knock them back into the middle of the arena.
                if (arenaController.matchController.matchState == MatchState.RoundInProgress)
                {
                    gettingKnockedBack = new Job(GettingKnockedBack(),true);
                    _creatureAnimator.StartGettingKnockedBack();
                }
                break;
            case CreatureState.Dashing:
                if (arenaController.matchController.matchState == MatchState.RoundInProgress)
                {
                    dashing = new Job(Dashing(),true);
                    _creatureAnimator.StartDash(exhaustedDash);
                }
                break;
            case CreatureState.Evading:
                if (arenaController.matchController.matchState == MatchState.RoundInProgress)
                {
                    evading = new Job(Evading(),true);
                }
                break;
            // A pass-through: assigning Moving from inside EnterState runs a second exit/enter
            // cycle, exiting TransitionToMove, which has nothing to kill, and starting Moving.
            case CreatureState.TransitionToMove:
                creatureState = CreatureState.Moving;
                break;
            case CreatureState.Meleeing:
                if (arenaController.matchController.matchState == MatchState.RoundInProgress)
                {
                    meleeing = new Job(Meleeing(),true);
                    _creatureAnimator.StartMelee();
                }
                break;
            case CreatureState.Projectiling:
                if (arenaController.matchController.matchState == MatchState.RoundInProgress)
                {
                    projectiling = new Job(Projectiling(),true);
                    _creatureAnimator.StartProjectile();
                }
                break;
            case CreatureState.AreaOfEffecting:
                areaOfEffecting = new Job(AreaOfEffecting(),true);
                _creatureAnimator.StartAOE();
                break;
            case CreatureState.Walling:
                walling = new Job(Walling(),true);
                break;
            case CreatureState.Shielding:
                shielding = new Job(Shielding(),true);
                break;
            case CreatureState.Buffing:
                buffing = new Job(Buffing(),true);
                break;
            case CreatureState.Debuffing:
                debuffing = new Job(Debuffing(),true);
                break;
            case CreatureState.ChargingSuper:
                chargingSuper = new Job(ChargingSuper(),true);
                break;
            case CreatureState.Dead:
                dead = new Job(Dead(), true);
                break;
        }
    }

    /// <summary>
    /// Killing a Job stops its coroutine where it stands, so the cleanup at the end of an
    /// interrupted coroutine (UnsilenceSkills, EndState, tween cancels) does not run. The null
    /// checks cover states never entered since the creature was loaded.
    /// </summary>
    void ExitState(CreatureState stateExited)
    {
        switch (stateExited)
        {
            case CreatureState.Idle:
                if (idle != null)
                {
                    idle.kill();
                }
                break;
            case CreatureState.Moving:
                if (moving != null)
                {
                    moving.kill();
                }
                break;
            case CreatureState.Resetting:
                if (resetting != null)
                {
                    resetting.kill();
                }
                break;
            case CreatureState.Celebrating:
                if (celebrating != null)
                {
                    celebrating.kill();
                }
                break;
            case CreatureState.Waiting:
                if (waiting != null)
                {
                    waiting.kill();
                }
                break;
            case CreatureState.GettingKnockedBack:
                if (gettingKnockedBack != null)
                {
                    gettingKnockedBack.kill();
                }
                break;
            case CreatureState.Dashing:
                if (dashing != null)
                {
                    dashing.kill();
                }
                break;
            case CreatureState.Evading:
                if (evading != null)
                {
                    evading.kill();
                }
                break;
            case CreatureState.TransitionToMove:
                break;
            case CreatureState.Meleeing:
                if (meleeing != null)
                {
                    meleeing.kill();
                }
                break;
            case CreatureState.Projectiling:
                if (projectiling != null)
                {
                    projectiling.kill();
                }
                break;
            case CreatureState.AreaOfEffecting:
                if (areaOfEffecting != null)
                {
                    areaOfEffecting.kill();
                }
                break;
            case CreatureState.Walling:
                if (walling != null)
                {
                    walling.kill();
                }
                break;
            case CreatureState.Shielding:
                if (shielding != null)
                {
                    shielding.kill();
                }
                break;
            case CreatureState.Buffing:
                if (buffing != null)
                {
                    buffing.kill();
                }
                break;
            case CreatureState.ChargingSuper:
                if (chargingSuper != null)
                {
                    chargingSuper.kill();
                }
                break;
            case CreatureState.Dead:
                if (dead != null)
                {
                    dead.kill();
                }
                break;
        }
    }
    #endregion

    #region Creature State Machine

    /// <summary>
    /// Debug marker drawn by OnDrawGizmos; the evade and knockback loops write the point they are
    /// moving toward or testing against.
    /// </summary>
    public Vector3 _gizmoTarget { get; set; }

    // creature State Machine
    protected virtual IEnumerator Idle()
    {
        // Enable, stop, clear the path, then toggle the agent off and on, leaving it enabled with
        // no path and no leftover destination. Celebrating and Dead use the same sequence.
        _navAgent.enabled = true;
        _navAgent.Stop();
        _navAgent.ResetPath();
        _navAgent.enabled = false;
        _navAgent.enabled = true;

        // Path costs are recomputed every time Idle starts.
        SetNavMeshLayersValues();

        SetCreatureColliderSize(CreatureColliderSize.Normal);

        UnsilenceSkills();

        _creatureAnimator.UpdateMoveSpeed(_navAgent.velocity.magnitude);

        while (true)
        {
            // Only skills flagged trackWhilstSelected turn the idling creature toward the
            // opponent, slerping by 10 × deltaTime of the gap each frame.
            if (_selectedSkill.trackWhilstSelected)
            {
                //Rotate to spin towards
                Quaternion _idleRotation = Quaternion.LookRotation(opponentCreature.transform.position - _creatureTransform.position);
                _creatureTransform.rotation = Quaternion.Slerp(_creatureTransform.rotation, _idleRotation, Time.deltaTime * 10f);
            }

            // Idle is where a creature with no energy and no running action becomes Dead;
            // _diedOnTheSpot is handed to the death animation.
            if (CheckForDeath())
            {
                _diedOnTheSpot = true;
                creatureState = CreatureState.Dead;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Finishes after a single frame without changing state, so the creature stays Waiting until a
    /// round event or command moves it.
    /// </summary>
    protected IEnumerator Waiting()
    {
        yield return null;
    }

    /// <summary>
    /// Drives the agent toward _moveTarget and turns the body by hand each frame. On arrival it
    /// enters Idle, or Dead if energy ran out on the way.
    /// </summary>
    protected IEnumerator Moving()
    {
        UnsilenceSkills();

        if (!_navAgent.enabled)
        {
            _navAgent.enabled = true;
        }

        _navAgent.SetDestination(_moveTarget);
        // The target takes the creature's own height, so arrival within 0.1 is judged on the
        // ground plane.
        Vector3 moveStateTarget = new Vector3(_moveTarget.x, _creatureTransform.position.y, _moveTarget.z);

        _creatureAnimator.StartMove();

        //Temp solution for rotating PC - model isn't oriented correctly

        float rotationSpeed = 1;

        Vector3 targetDirection = _moveTarget - _creatureTransform.position;
        Vector3 rotationVector = Vector3.RotateTowards(transform.forward, targetDirection, rotationSpeed * Time.deltaTime, 0.0f);

        float rotationAngle = 0;

        while (Vector3.Distance(_creatureTransform.position, moveStateTarget) > 0.1f)
        {
            // Breaking out still reaches the death check after the loop, which switches to Dead.
            if (CheckForDeath())
            {
                break;
            }

            _creatureAnimator.UpdateMoveSpeed(_navAgent.velocity.magnitude);

            // Opponent only: a stale path makes moveStateTarget a navmesh point sampled around a
            // random spot within 10 units, and the loop's arrival test and turning follow that
            // point.
            if (_navAgent.isPathStale && !isPlayerCreature)
            {
                _navAgent.ResetPath();
                if (Debug.isDebugBuild) { Debug.Log("stale path, resetting"); }

                // Get random point on navmesh
                Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * 10;
                randomDirection += transform.position;
                NavMeshHit hit;
                NavMesh.SamplePosition(randomDirection, out hit, 100f, 1);
                moveStateTarget = new Vector3(hit.position.x, _creatureTransform.position.y, hit.position.z);
                //Reset path
                _navAgent.ResetPath();
            }

            //Temp solution for rotating PC - model isn't oriented correctly
            if (isPlayerCreature)
                targetDirection = moveStateTarget - _creatureTransform.position;
            else
                targetDirection = _navAgent.destination - _creatureTransform.position;

            // Turn rate scales with the angle left: 90 degrees off gives 9 × deltaTime radians
            // this frame, about 8.6 degrees at 60 fps, and the rate falls as the gap closes, so
            // the turn eases in. The player turns toward moveStateTarget and the opponent toward
            // the agent's own destination.
            rotationAngle = Vector3.Angle(_creatureTransform.forward, targetDirection) / 10;
            rotationVector = Vector3.RotateTowards(transform.forward, targetDirection, rotationSpeed * Time.deltaTime * rotationAngle, 0.0f);

            // The rotation is set directly, so the body faces where this code points it, whatever
            // way the agent is moving.
            _creatureTransform.rotation = Quaternion.LookRotation(rotationVector);

            //Restetting these variables each frame because they can sometimes be modified encountering things like When Hit Skills
            _navAgent.speed = _maximumSpeed;

            yield return null;
        }

        // Arrival and the death break both land here; energy at or below zero picks Dead, anything
        // else picks Idle.
        if (CheckForDeath())
        {
            _diedOnTheSpot = true;
            creatureState = CreatureState.Dead;
        }
        else
        {
            creatureState = CreatureState.Idle;
        }

        yield return null;
    }

    /// <summary>
    /// Clears what the last round left in a single frame: celebration facing, exhaustion, active
    /// properties with their stat changes, plinth counters, wall markers and the queued AOE. It
    /// then faces the world origin, restores resting height and goes to Waiting.
    /// </summary>
    protected IEnumerator Resetting()
    {
        celebrateTowardsCamera = false;

        exhaustedDash = false;

        // Undoing every property here also lifts Silence and Confused and puts back any materials
        // camouflage swapped.
        RemoveAllActiveSkillEffectProperties();

        plinthAmounts.animal = 0;
        plinthAmounts.avian = 0;
        plinthAmounts.botanical = 0;
        plinthAmounts.electro = 0;
        plinthAmounts.hydro = 0;
        plinthAmounts.ice = 0;
        plinthAmounts.magma = 0;
        plinthAmounts.random = 0;
        plinthAmounts.rock = 0;

        _creatureWall.Clear();

        _navAgent.enabled = false;

        _selectAOEafterDash = false;

        // Faces the world origin. A creature standing exactly on the origin gives a zero look
        // vector, which Unity reports and answers with the identity rotation.
        Quaternion rotation = Quaternion.LookRotation(Vector3.zero - _creatureTransform.position);
        _creatureTransform.rotation = rotation;

        _navAgent.enabled = true;

        // Drops any SetMaximumBaseOffSet change from the last round by going back to the measured
        // height.
        _maximumBaseOffset = _baseMeshOffset;
        _navAgent.baseOffset = _maximumBaseOffset;

        // Waiting holds the creature until the round-start event moves it to Idle.
        creatureState = CreatureState.Waiting;
        yield return null;
    }

    // movement skills
    protected IEnumerator Dashing()
    {
        // A normal dash plays the creature's voice at its own pitch. An exhausted dash plays the
        // depleted sound instead, and only for the player.
        if (!exhaustedDash)
        {
            arenaController.cblManager.audioController.CreatureOh(Fabric.EventAction.PlaySound, creatureInfo.features.voicePitch);
        }
        else
        {
            if(isPlayerCreature)
                arenaController.cblManager.audioController.PlayDashDepleted();
        }

        // Skills from slot 1 up are silenced for the length of the dash. UnsilenceSkills at the
        // end lifts that unless the round is over or a Silence or Confused property is active.
        SilenceSkills();

        // The effect is spawned from the current skill: skill 0 for plain dashes, or the selected
        // Dash-medium skill.
        GameObject _dashSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].castSkillEffect, _creatureTransform.position, _creatureTransform.localRotation);
        SkillEffectDashCast _dashSkillEffectCastInfo = _dashSkillEffect.GetComponent<SkillEffectDashCast>();

        _dashSkillEffectCastInfo.castingCreatureMovement.SetCreatureMovement(_currentCreatureMovement);

        // The dash effect supplies the movement profile copied into _currentCreatureMovement;
        // exhausted dashes take castingCreatureExhaustedMovement instead.
        if(exhaustedDash == false)
        {
            _dashSkillEffectCastInfo.castingCreatureMovement.SetCreatureMovement(_currentCreatureMovement);
        }
        else
        {
            _dashSkillEffectCastInfo.castingCreatureExhaustedMovement.SetCreatureMovement(_currentCreatureMovement);
        }
          
        // When speed or acceleration sits below its level value, for example under a negative
        // MovementSpeed property, every start and end value is divided by three, since start × max
        // / (3 × max) = start / 3. Example: startSpeed 6 becomes 2. The 0.01 margin keeps a speed
        // equal to stat / 10 from counting as lower.
        if (_maximumAcceleration < creatureInfo.stats.movementAcceleration || _maximumSpeed+0.01f < ((float)creatureInfo.stats.movementSpeed/10))
        {
            float accelDiv = 3 * _maximumAcceleration;
            float speedDiv = 3 * _maximumSpeed;
            _currentCreatureMovement.startAcceleration = (_currentCreatureMovement.startAcceleration * _maximumAcceleration) / accelDiv;
            _currentCreatureMovement.endAcceleration =  (_currentCreatureMovement.endAcceleration * _maximumAcceleration) / accelDiv;
            _currentCreatureMovement.startSpeed =  (_currentCreatureMovement.startSpeed * _maximumSpeed) / speedDiv;
            _currentCreatureMovement.endSpeed =   (_currentCreatureMovement.endSpeed * _maximumSpeed) / speedDiv;
        }
        // Works out _movementTarget along _dashDirection, or toward the opponent for Auto skills,
        // and starts the profile's tweens.
        SetUpMovement(false);

        // Flattened so the effect only turns about the vertical axis. A zero vector, with the
        // target on the spot, keeps the spawn rotation because LookRotation cannot use it.
        Vector3 _rotationTarget = new Vector3(_movementTarget.x, _creatureTransform.position.y, _movementTarget.z) - _creatureTransform.transform.position;

        if (_rotationTarget != Vector3.zero)
        {
            _dashSkillEffect.transform.rotation = Quaternion.LookRotation(_rotationTarget);
        }

        // The effect's yaw is handed over in radians through Constants._degreesToRadians.
        _dashSkillEffectCastInfo.StartDashCastEffect(_dashSkillEffect.transform.eulerAngles.y * Constants._degreesToRadians, _creatureTransform);

        // Energy is spent only when the target is more than 0.3 away and the bar is not exhausted.
        // Restarting the refill begins from the lowered value. Example: bar 20, cost 30 gives −10,
        // which ProcessDashEnergy then clamps to 0 and marks exhausted.
        if(Vector3.Distance(_creatureTransform.transform.position, _movementTarget) > 0.3f)
        {
            //Reduce dashEnergy by amount
            if (exhaustedDash == false)
            {
                dashEnergyAmount -= currentSkill.energyCost;
                processDashEnergy.kill();
                processDashEnergy = new Job(ProcessDashEnergy());
            }
        }

        // Measured once; RotateCreatureAttack turns faster the closer the opponent stands.
        float _distanceToOtherCreature = Vector3.Distance(_creatureTransform.position, opponentCreature.transform.position);
        Vector3 startPos = _creatureTransform.transform.position;
        float _dashTimer = 0f;
        var currentlyOnOffMeshLink = false;
        var _distanceToDashTarget = Vector3.Distance(_creatureTransform.position, _movementTarget);

        // Besides arriving within 0.2, the loop ends on the overshoot test below, or after 0.2 s
        // if the agent has slowed under 2.
        while (Vector3.Distance(_creatureTransform.transform.position, _movementTarget) > 0.2f)
        {
            // Avian hop: at most once per dash, within its first half second, on an Avian arena,
            // for a creature with an Avian skill, when the agent reaches an off-mesh link. It
            // cancels the dash tweens, restores the agent limits and bounces the height, then lets
            // the agent cross the link by itself.
            if (_navAgent.isOnOffMeshLink && arenaController.arenaType == ArenaController.ArenaType.Avian && !currentlyOnOffMeshLink && _hasAvianSkill && _dashTimer < 0.5f)
            {
                currentlyOnOffMeshLink = true;

                creatureEffectsVisuals.StartAvianHopping(_dashSkillEffect.transform.eulerAngles.y * Constants._degreesToRadians);

                LeanTween.cancel(this.gameObject);

                ResetCreatureNavAgentStats();
                _currentCreatureMovement.height = _distanceToDashTarget / 4f;
                // Hop height is a quarter of the dash length and its duration 0.2 s per unit: a
                // 4-unit dash rises to 1.0 over 0.8 s.
                _heightTweenID = LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, _currentCreatureMovement.height, (_distanceToDashTarget / 7f) * 1.4f).setRepeat(0).setLoopPingPong().id;

                _navAgent.autoTraverseOffMeshLink = true;
            }

            RotateCreatureAttack(_distanceToOtherCreature); 

            // Travelled distance plus 0.25 of slack against the planned length: a 3-unit dash
            // stops once 2.75 has been covered.
            if (Vector3.Distance(_creatureTransform.transform.position, startPos) + _creatureGravity > Vector3.Distance(startPos, _movementTarget))
            {
               break;
            }

            _dashTimer += Time.deltaTime;

            // After 0.2 s, speed under 2 is taken as blocked and the dash ends where it is.
            if(_dashTimer > 0.2f)
            {
                if (_navAgent.velocity.magnitude < 2f)
                {
                    break;
                }
            }

            yield return null;
        }

        // Cleared whether or not a hop happened, so the visual never stays in hopping mode.
        creatureEffectsVisuals.AvianHopping = false;

        UnsilenceSkills();

        // EndState cancels every tween, restores the agent limits, reselects, clears currentSkill
        // and returns to Idle.
        EndState();
        yield return null;
    }


    //celebrating on after all other behaviours have finished
    protected IEnumerator WaitingToCelebrate()
    {
        // Polls every frame until the running action has handed back to Idle.
        // ResetCreatureForNextRound kills this Job if that never happens.
        while (_creatureState != CreatureState.Idle)
        {
            yield return null;
        }

        // Celebrating is always accepted by CanTransitionState.
        creatureState = CreatureState.Celebrating;
    }

    protected IEnumerator Celebrating()
    {
        //Stop boost from being in effect
        DeselectCurrentSkill();

        _navAgent.enabled = true;
        _navAgent.Stop();
        _navAgent.ResetPath();
        _navAgent.enabled = false;
        _navAgent.enabled = true;

        SetCreatureColliderSize(CreatureColliderSize.Normal);

        float cheerTimer = 0f;
        // First cheer comes after a random 1 to 3 s.
        float cheerTime = UnityEngine.Random.Range(1f, 3f);
        int cheerCount = 0;

        // Loops until a transition kills the Job. CanTransitionState refuses Idle from
        // Celebrating, so only the other allowed states end it, Resetting among them.
        while (true)
        {
            // Resetting clears this flag. While it is set the creature turns slowly toward the
            // battle camera, slerping by deltaTime of the gap each frame.
            if (celebrateTowardsCamera)
            {
                //Rotate to spin towards
                Quaternion _celebrationAngle = Quaternion.LookRotation(arenaController.battleCamera.transform.position - _creatureTransform.position);
                _creatureTransform.rotation = Quaternion.Slerp(_creatureTransform.rotation, _celebrationAngle, Time.deltaTime * 1f);
            }

            if(cheerCount < 5)
            {
                cheerTimer += Time.deltaTime;

                if (cheerTimer > cheerTime)
                {
                    arenaController.cblManager.audioController.CreaturePositive(Fabric.EventAction.PlaySound,1f);

                    cheerTimer = 0;
                    cheerTime = UnityEngine.Random.Range(1f, 3);
                }

                cheerCount++;

            }

            yield return null;
        }
    }

    // special non-movement based skills
    protected virtual IEnumerator Evading()
    {
        // Plays the evade voice at the creature's pitch before any movement.
        arenaController.cblManager.audioController.CreatureWhee(Fabric.EventAction.PlaySound, creatureInfo.features.voicePitch);

        // Auto evades choose their own goal: a navmesh point sampled within 4 of a random spot up
        // to 4 units away. Pinpoint evades arrive with _evadeTarget already set by
        // ReceiveTargetPosition.
        if (currentSkill.activationMethod == SkillActivationMethod.Auto)
        {
            Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * 4;
            randomDirection += transform.position;
            NavMeshHit _hit;
            NavMesh.SamplePosition(randomDirection, out _hit, 4f, 1);
            _evadeTarget = _hit.position;
        }

        float _timer = 0;

        // Speed is saved here and restored at the end, because the jump and navigation branches
        // overwrite it.
        float _defaultSpeed = _navAgent.speed;
        _navAgent.Stop();

        _currentMoveTarget = _moveTarget;

        // The cooldown Job starts with the evade. RunDownSkillCooldown first silences skills from
        // slot 1 up and waits out skillDuration, then counts the cooldown.
        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        GameObject _evadeSkillEffectCast = TrashMan.spawn(currentSkill.castSkillEffect, _creatureTransform.position, _creatureTransform.localRotation);
        SkillEffectEvadeCast _evadeSkillEffectCastInfo = _evadeSkillEffectCast.GetComponent<SkillEffectEvadeCast>();

        _evadeSkillEffectCastInfo.StartEvadeCastEffect(_creatureTransform, _evadeSkillEffectCast.transform.eulerAngles.y * Constants._degreesToRadians);
        _creatureAnimator.StartEvade(currentSkill.skillName);

        if (_evadeSkillEffectCastInfo.evadeAnimationObject != null)
        {
            _evadeSkillEffectCastInfo.evadeAnimationObject.Play(currentSkill.skillName + " Start");
        }

        // The goal takes the creature's height so the arrival tests ignore vertical distance.
        Vector3 evadeStateTarget = new Vector3(_evadeTarget.x, _creatureTransform.position.y, _evadeTarget.z);

        // The cast effect's evadeType picks how the body travels. Each branch first waits the
        // shorter of the effect's animation time and evadeDuration.
        switch (_evadeSkillEffectCastInfo.evadeType)
        {
            case SkillEffectEvadeCast.EvadeType.Jump:

                //wait until jump animation has happened
                while (_timer < _evadeSkillEffectCastInfo.evadeCreatureAnimationTime && _timer < _evadeSkillEffectCastInfo.evadeDuration)
                {
                    _timer += Time.deltaTime;
                    yield return null;
                }

                // Jump time is distance / 7, with a floor of 0.25 s: 3.5 units take 0.5 s and 1
                // unit takes 0.25 s.
                float evadeDistance = Vector3.Distance(_creatureTransform.position, evadeStateTarget);
                float evadeTime = (evadeDistance) / 7f;

                //if start was close to end 
                if (evadeTime < _creatureGravity)
                {
                    evadeTime = _creatureGravity;
                }

                //Set the values
                _navAgent.SetDestination(evadeStateTarget);
                _navAgent.speed = _evadeSkillEffectCastInfo.evadeSpeed;
                _navAgent.acceleration = 20f;
                _navAgent.Resume();
                // Height rises to 1.6 and comes back over evadeTime each way, with cubic easing.
                _heightTweenID = LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, 1.6f, evadeTime).setRepeat(2).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic).id;

                float failSafeTimer = 0f;

                while (Vector3.Distance(_creatureTransform.position, evadeStateTarget) > 0.1f)
                {
                    failSafeTimer += Time.deltaTime;

                    // Gives up 0.75 s after the expected jump time if the agent has not arrived.
                    if (failSafeTimer > evadeTime + 0.75f)
                    {
                        break;
                    }

                    _gizmoTarget = evadeStateTarget;
                    yield return null;
                }

                break;

            // Navigation evade: walks the agent to the goal snapped to the navmesh within 50, at
            // the effect's own speed and acceleration.
            case SkillEffectEvadeCast.EvadeType.Navigation:

                while (_timer < _evadeSkillEffectCastInfo.evadeCreatureAnimationTime && _timer < _evadeSkillEffectCastInfo.evadeDuration)
                {
                    _timer += Time.deltaTime;
                    yield return null;
                }

                NavMeshHit _pathHit;
                NavMesh.SamplePosition(evadeStateTarget, out _pathHit, 50, NavMesh.AllAreas);
                _navAgent.SetDestination(_pathHit.position);
                _navAgent.speed = _evadeSkillEffectCastInfo.evadeSpeed;
                _navAgent.acceleration = _evadeSkillEffectCastInfo.evadeAcceleration;
                _navAgent.Resume();

                Vector3 currentPos = _creatureTransform.position;
                Vector3 lastPos = _creatureTransform.position;

                int subEmmiterCounter = 0;

                while (Vector3.Distance(_creatureTransform.position, _pathHit.position) > 0.2f)
                {
                    currentPos = _creatureTransform.position;

                    // A trail object is dropped each time the creature has moved
                    // evadeObjectDistance since the last drop, until evadeObjects is used up.
                    if (Vector3.Distance(currentPos, lastPos) > _evadeSkillEffectCastInfo.evadeObjectDistance)
                    {
                        lastPos = currentPos;

                        if (subEmmiterCounter < _evadeSkillEffectCastInfo.evadeObjects.Length)
                        {
                            NavMeshHit _hit;

                            if (NavMesh.SamplePosition(currentPos, out _hit, 10f, NavMesh.AllAreas))
                            {
                                // Each trail object sits 0.01 above the nearest navmesh point
                                // within 10 and is detached, so it stays behind instead of
                                // following the creature.
                                currentPos = new Vector3(_hit.position.x, _hit.position.y + 0.01f, _hit.position.z);
                            }

                            _evadeSkillEffectCastInfo.evadeObjects[subEmmiterCounter].transform.position = currentPos;
                            _evadeSkillEffectCastInfo.evadeObjects[subEmmiterCounter].transform.parent = null;
                            _evadeSkillEffectCastInfo.evadeObjects[subEmmiterCounter].EnableEvadeObject();
                            subEmmiterCounter++;
                        }
                    }
                    _gizmoTarget = _pathHit.position;
                    yield return null;
                }

                break;

            case SkillEffectEvadeCast.EvadeType.Teleport:

                while (_timer < _evadeSkillEffectCastInfo.evadeCreatureAnimationTime && _timer < _evadeSkillEffectCastInfo.evadeDuration)
                {
                    _timer += Time.deltaTime;
                    yield return null;
                }

                // Warp moves the agent straight to the flattened goal with no travel.
                _navAgent.Warp(evadeStateTarget);

                break;
        }

        // The arrival effect uses _evadeTarget without the height flattening.
        GameObject _evadeSkillEffectHit = TrashMan.spawn(currentSkill.hitSkillEffect, _evadeTarget, _creatureTransform.localRotation);
        SkillEffectEvadeHit _evadeSkillEffectHitInfo = _evadeSkillEffectHit.GetComponent<SkillEffectEvadeHit>();

        // rotateParticles passes the cast effect's full Euler angles in radians; otherwise the hit
        // effect starts with no arguments.
        if (_evadeSkillEffectHitInfo.rotateParticles)
        {
            _evadeSkillEffectHitInfo.StartEvadeHitEffect(_evadeSkillEffectCast.transform.eulerAngles * Constants._degreesToRadians, _creatureTransform);
        }
        else
        {
            _evadeSkillEffectHitInfo.StartEvadeHitEffect();
        }

        _creatureAnimator.EndEvade();

        if (_evadeSkillEffectCastInfo.evadeAnimationObject != null)
        {
            _evadeSkillEffectCastInfo.evadeAnimationObject.Play(currentSkill.skillName + " End");
        }

        _timer = 0;

        // Waits the hit effect's animation time before FinishEvade.
        while (_timer < _evadeSkillEffectHitInfo.evadeCreatureAnimationTime)
        {
            _timer += Time.deltaTime;
            yield return null;
        }

        _creatureAnimator.FinishEvade();

        // Resume and the saved speed undo the Stop taken at the start.
        _navAgent.Resume();
        _navAgent.speed = _defaultSpeed;

        UnsilenceSkills();

        EndState();
        yield return null;
    }

    /// <summary>
    /// Charges a set distance along _dashDirection, or straight at the opponent for Auto skills,
    /// with a widened trigger. The hit itself comes from OnTriggerEnter or the quick check below,
    /// both through ApplySkillCollision, which ends the state early. Otherwise the charge gives up
    /// after 1 s and the drop after another 1 s before EndState.
    /// </summary>
    protected IEnumerator Meleeing()
    {
        arenaController.cblManager.audioController.CreatureGrr(Fabric.EventAction.PlaySound, 1f);

        //Melee cannot be shielded against
        if (_activeShields.Count > 0)
        {
            for (int i = 0; i < _activeShields.Count; i++)
            {
                _activeShields[i].StopShield();
            }

            _activeShields.Clear();
        }

        // Trigger radius becomes 0.2 for the charge; states entered afterwards put it back to
        // 0.15.
        SetCreatureColliderSize(CreatureColliderSize.Melee);

        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        float _distanceToOtherCreature = Vector3.Distance(_creatureTransform.position, opponentCreature.transform.position);

        GameObject _meleeSkillEffectCast = TrashMan.spawn(currentSkill.castSkillEffect, _creatureTransform.position, _creatureTransform.rotation);
        SkillEffectMeleeCast _meleeSkillEffectCastInfo = _meleeSkillEffectCast.GetComponent<SkillEffectMeleeCast>();

        // The player's melee effect is added to the opponent's opponentSkills list.
        if (isPlayerCreature)
        {
            arenaController.currentOpponentCreature.opponentSkills.Add(_meleeSkillEffectCastInfo);
        }

        _meleeSkillEffectCastInfo.castingCreatureMovement.SetCreatureMovement(_currentCreatureMovement);

        // Custom-collision melees stop short instead of passing through. With the opponent inside
        // the charge distance, the charge ends customMeleeOffset before it. Example: opponent 1.0
        // away, charge 2, offset 0.3 gives 0.7. A negative result becomes 0.1 and the creature
        // snaps to face the opponent.
        if (_meleeSkillEffectCastInfo.customMeleeCollision)
        {
            if (_distanceToOtherCreature <= _currentCreatureMovement.distance)
            {
                _currentCreatureMovement.distance = _distanceToOtherCreature - _meleeSkillEffectCastInfo.customMeleeOffset;

                if (_currentCreatureMovement.distance < 0f)
                {
                    _currentCreatureMovement.distance = 0.1f;
                    Quaternion _smallMeleeAngle = Quaternion.LookRotation(opponentCreature.transform.position - _creatureTransform.position);
                    _creatureTransform.rotation = _smallMeleeAngle;
                }
            }
        }

        if (arenaController.arenaType == ArenaController.ArenaType.Avian)
        {
            _navAgent.SetAreaCost(2, 1000f);
        }

        SetUpMovement(false);

        Vector3 _rotationTarget = new Vector3(_movementTarget.x, _creatureTransform.position.y, _movementTarget.z) - _creatureTransform.transform.position;

        _meleeSkillEffectCast.transform.rotation = Quaternion.LookRotation(_rotationTarget);

        _meleeSkillEffectCastInfo.StartMeleeCastEffect(_meleeSkillEffectCastInfo.transform.eulerAngles.y * Constants._degreesToRadians, this);

        // The target is kept at the creature's changing height for the landing test inside the
        // loop.
        _tempMovementTarget = _movementTarget;
        _tempMovementTarget.y = _creatureTransform.position.y;

        //Quick Hit, Should be in the trigger, but can potenitally be lost
        if (_distanceToOtherCreature < 0.25)
        {
            ApplySkillCollision(currentSkill, SkillEffectCollisionType.HitOpponentCreature);
        }

        Vector3 startPos = _creatureTransform.transform.position;

        float _distanceToFinalMeleeLocation = Vector3.Distance(_creatureTransform.position, _movementTarget);

        float failSafeTimer = 0f;

        // Ends within 0.01 of the target, after 1 s, on an off-mesh link in an Avian arena, on
        // landing near the target when a height tween runs, or once travelled plus 0.25 passes the
        // planned length.
        while (Vector3.Distance(_creatureTransform.transform.position, _movementTarget) > 0.01f)
        {
            failSafeTimer += Time.deltaTime;

            if (failSafeTimer > 1f)
            {
                break;
            }

            //Custom Collider, Disable and let the For Loop and collider Trigger Handle Collisions
            if (_navAgent.isOnOffMeshLink && arenaController.arenaType == ArenaController.ArenaType.Avian)
            {
                break;
            }

            RotateCreatureAttack(_distanceToOtherCreature);

            _tempMovementTarget.y = _creatureTransform.position.y;

            // Close to the flattened target with a height tween running, only that tween is
            // cancelled and the drop below brings the body down.
            if ((_creatureTransform.position - _tempMovementTarget).sqrMagnitude < 0.05f && _currentCreatureMovement.heightTween != LeanTweenType.notUsed)
            {
                LeanTween.cancel(this.gameObject, _heightTweenID);
                break;
            }

            // Overshooting cancels every tween on this object, speed and acceleration included.
            if (Vector3.Distance(_creatureTransform.transform.position, startPos) + _creatureGravity > Vector3.Distance(startPos, _movementTarget))
            {
                LeanTween.cancel(this.gameObject);
                break;
            }

            yield return null;
        }

        // A still-raised body is tweened down to MaximumBaseOffset over 0.25 s per unit left: 2
        // units give 0.5 s.
        if (_navAgent.baseOffset > MaximumBaseOffset)
        {
            _distanceToFinalMeleeLocation = Vector3.Distance(_creatureTransform.position, _movementTarget);

            LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, MaximumBaseOffset, _distanceToFinalMeleeLocation * _creatureGravity);
        }

        float dropTimer = 0f;
        
        while (_navAgent.baseOffset > MaximumBaseOffset)
        {
            dropTimer += Time.deltaTime;

            if (dropTimer > 1f)
            {
                break;
            }
            yield return null;
        }

        // After at most 1 s of waiting, the height snaps to the resting value whether or not the
        // tween finished.
        _navAgent.baseOffset = MaximumBaseOffset;

        if (!_meleeSkillEffectCastInfo.customMeleeCollision)
        {
            if (currentSkill.deliveryMethod == SkillEffectDeliveryMethod.OnArrival)
            {
                CheckSkillEffectTypeAndSpawn();
            }
        }

        // Effects flagged parentOnCast are detached here and stay where the charge ended.
        if (_meleeSkillEffectCastInfo.parentOnCast)
        {
            _meleeSkillEffectCast.transform.parent = null;
        }

        // A second growl goes straight through Fabric's EventManager on the arena's audio manager.
        Fabric.EventManager.Instance.PostEvent("Grr", Fabric.EventAction.PlaySound, arenaController.cblManager.audioManager);

        UnsilenceSkills();

        EndState();
        yield return null;
    }

    protected virtual IEnumerator Projectiling()
    {
        arenaController.cblManager.audioController.CreatureGrr(Fabric.EventAction.PlaySound,creatureInfo.features.voicePitch);

        // The pinpoint target takes the opponent's height so the shot stays level with it.
        _projectileTarget = new Vector3(_projectileTarget.x, opponentCreature.transform.position.y, _projectileTarget.z);

        Vector3 _finalProjectileLocation = _projectileTarget;

        float _projectileTimer = 0;

        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        GameObject _projectileSkillEffectCast = TrashMan.spawn(currentSkill.castSkillEffect, _creatureTransform.position, _creatureTransform.localRotation);
        SkillEffectProjectileCast _projectileSkillEffectCastInfo = _projectileSkillEffectCast.GetComponent<SkillEffectProjectileCast>();

        _projectileSkillEffectCastInfo.castingCreatureMovement.SetCreatureMovement(_currentCreatureMovement);

        SetUpMovement(false);

        Vector3 _rotationTarget = _projectileTarget - _creatureTransform.position;
        _projectileSkillEffectCast.transform.rotation = Quaternion.LookRotation(_rotationTarget);

        _projectileSkillEffectCastInfo.StartProjectileCastEffect(_projectileSkillEffectCastInfo.transform.eulerAngles.y * Constants._degreesToRadians, _creatureTransform);

        // Aim by activation: Auto aims at the opponent, Directional at a point 100 units along
        // _dashDirection, Pinpoint at the chosen point, the last two at the opponent's height.
        switch(currentSkill.activationMethod)
        {

            case SkillActivationMethod.Auto:
                _finalProjectileLocation = opponentCreature.transform.position;
                break;
            case SkillActivationMethod.Directional:
                Ray _directRay = new Ray(_creatureTransform.position, _dashDirection);
                _finalProjectileLocation = _directRay.GetPoint(100);

                _finalProjectileLocation.y = opponentCreature.transform.position.y;

                break;
            case SkillActivationMethod.Pinpoint:
                _finalProjectileLocation = _projectileTarget;

                _finalProjectileLocation.y = opponentCreature.transform.position.y;
                break;
        }
        

        float _distanceToOtherCreature = Vector3.Distance(_creatureTransform.position, opponentCreature.transform.position);
        RotateCreatureAttack(_distanceToOtherCreature);

        // Waits up to 0.3 s for the body to come within 10 degrees of the planned facing before
        // firing.
        while (_movementAngle > 10f && _projectileTimer < 0.3f)
        {
            _projectileTimer += Time.deltaTime;
            RotateCreatureAttack(_distanceToOtherCreature);
            yield return null;
        }

        //calculate correct spawn point for projectile
        Ray _projectileSpawnRay = new Ray(_creatureTransform.position, GetCreatureToCreatureVector());

        // The projectile always spawns 0.2 units toward the opponent, whichever way it is aimed.
        GameObject projectileSkillEffectHit = TrashMan.spawn(currentSkill.hitSkillEffect, _projectileSpawnRay.GetPoint(0.2f), _creatureTransform.localRotation);
        SkillEffectProjectileHit projectileSkillEffectHitInfo = projectileSkillEffectHit.GetComponent<SkillEffectProjectileHit>();

        if (isPlayerCreature)
        {
            arenaController.currentOpponentCreature.opponentSkills.Add(projectileSkillEffectHitInfo);
        }

        //if using 'autoLead' then we'll need to know the distance between the projectile and the creature,
        //then adjust for the creature's movement between fire and impact..
        if (projectileSkillEffectHitInfo.autoLead)
        {
            if (currentSkill.activationMethod == SkillActivationMethod.Auto)
            {
                //get current distance between them
                float _creatureToCreatureDist = Vector3.Distance(_creatureTransform.position, opponentCreature.transform.position);

                Ray _creatureRay = new Ray(opponentCreature.transform.position, opponentCreature.transform.forward);

                // Lead distance is gap × opponent speed ÷ projectile speed, laid along the
                // opponent's forward. Example: 4 units apart, opponent at 1.5, projectile speed 6
                // gives a point 1 unit ahead.
                var _leadTime = _creatureToCreatureDist * opponentCreature._navAgent.velocity.magnitude / projectileSkillEffectHitInfo.speed;

                _finalProjectileLocation = _creatureRay.GetPoint(_leadTime);
            }
        }


        // A projectile that does not stick flies past the aim: the aim is pushed 100 units along
        // the same line, and _dashDirection takes that direction.
        if (!projectileSkillEffectHitInfo.stickOnArrival)
        {
            _dashDirection = (_finalProjectileLocation - _creatureTransform.position).normalized;

            Ray _targetRay = new Ray(_creatureTransform.position, _dashDirection);

            _finalProjectileLocation = _targetRay.GetPoint(100f);
        }

        // Faces the hit object from its spawn point toward the final location before
        // PrepareProjectile launches it at the opponent.
        projectileSkillEffectHit.transform.rotation = Quaternion.LookRotation(_finalProjectileLocation - projectileSkillEffectHit.transform.position);

        projectileSkillEffectHitInfo.PrepareProjectile(_finalProjectileLocation, opponentCreature);

        UnsilenceSkills();

        // No final yield: the projectile carries on by itself after PrepareProjectile, and the
        // state ends on the frame of firing.
        EndState();
    }

    protected virtual IEnumerator AreaOfEffecting()
    {
        // The cooldown starts at placement; the AOE has no travel phase, so its skillDuration
        // silence outlasts this state.
        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        _currentMoveTarget = _moveTarget;

        NavMeshHit hit;
        // Target snapped to the navmesh within 10; if nothing is that close it stays as given.
        if (NavMesh.SamplePosition(_aoEtarget, out hit, 10f, NavMesh.AllAreas))
            _aoEtarget = hit.position;

        // Spawned with the hit prefab's own rotation instead of the creature's.
        GameObject _aoeSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].hitSkillEffect, _aoEtarget, creatureInfo.skills[_currentSkillID].hitSkillEffect.transform.rotation);
        SkillEffectAoe _aoeProperties = _aoeSkillEffect.GetComponent<SkillEffectAoe>();

        // randomiseYrotation picks a whole-degree yaw from 0 to 359.
        if (_aoeProperties.randomiseYrotation)
        {
            int yRotation = UnityEngine.Random.Range(0, 360);
            _aoeSkillEffect.transform.eulerAngles = new Vector3(_aoeSkillEffect.transform.rotation.x, yRotation, _aoeSkillEffect.transform.rotation.z);
        }

        if (isPlayerCreature)
        {
            arenaController.currentOpponentCreature.opponentSkills.Add(_aoeProperties);
        }

        _aoeProperties.PrepareAoe();

        // The agent stays off until EndState returns to Idle, whose reset sequence enables it
        // again.
        _navAgent.enabled = false;

        UnsilenceSkills();

        EndState();
        yield return null;
    }

    protected virtual IEnumerator Walling()
    {
        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        Quaternion _wallSkillEffectRotation = new Quaternion(0, 0, 0, 0);
        Vector3 _wallSkillEffectPosition;
        SkillEffectWall _wallSegmentProperties;

        // Auto walls sit halfway between the creatures, face the opponent and take their anchors
        // from one of the first two AutoWall presets at random. Manual walls use the anchors
        // gathered by ReceiveLineMarkers.
        if (currentSkill.activationMethod == SkillActivationMethod.Auto)
        {
            _wallSkillEffectPosition = LerpPercent.GetLerpPercent(_creatureTransform.position, opponentCreature.transform.position, 0.5f);

            Vector3 _rotationTarget = opponentCreature.transform.position - _creatureTransform.position;
            _wallSkillEffectRotation = Quaternion.LookRotation(_rotationTarget);
            GameObject _wallSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].hitSkillEffect, _wallSkillEffectPosition, _wallSkillEffectRotation);
            _wallSegmentProperties = _wallSkillEffect.GetComponent<SkillEffectWall>();

            AutoWall _autowall = _wallSegmentProperties.GetComponent<AutoWall>();

            _creatureWall.Clear();

            int random = UnityEngine.Random.Range(0, 2);

            for (int i = 0; i < _autowall.wallPresets[random].wallPoints.Length; i++)
            {
                _creatureWall.Add(_autowall.wallPresets[random].wallPoints[i]);
            }
        }
        else
        {
            // A manual wall centres on the middle anchor: 7 anchors give index 3, and 6 give index
            // 3 as well.
            _wallSkillEffectPosition = _creatureWall[(_creatureWall.Count / 2)].transform.position;
            GameObject _wallSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].hitSkillEffect, _wallSkillEffectPosition, _wallSkillEffectRotation);
            _wallSegmentProperties = _wallSkillEffect.GetComponent<SkillEffectWall>();
        }

        // Segment i is placed on anchor i, snapped within 0.5 of the navmesh; an anchor with no
        // navmesh that close leaves its segment unplaced. skillEffectWallObjects needs at least as
        // many entries as there are anchors.
        for (int i = 0; i < _creatureWall.Count; i++)
        {
            NavMeshHit hit;

            if (NavMesh.SamplePosition(_creatureWall[i].transform.position, out hit, 0.5f, NavMesh.AllAreas))
            {
                _wallSegmentProperties.skillEffectWallObjects[i].transform.position = hit.position;
                _wallSegmentProperties.skillEffectWallObjects[i].transform.rotation = _creatureWall[i].transform.rotation;

                // Timing: sequential spawns wait initialSpawnTime × i (0.1 gives 0, 0.1, 0.2 …),
                // random order adds up to randomSpawnDifference to initialSpawnTime, and otherwise
                // every segment waits initialSpawnTime.
                if (_wallSegmentProperties.sequentialSpawn)
                {
                    _wallSegmentProperties.skillEffectWallObjects[i].EnableWallObject(_wallSegmentProperties.initialSpawnTime * i);
                }
                else if (_wallSegmentProperties.randomSpawnOrder)
                {
                    float random = Random.Range(0.000f, _wallSegmentProperties.randomSpawnDifference);
                    _wallSegmentProperties.skillEffectWallObjects[i].EnableWallObject(_wallSegmentProperties.initialSpawnTime + random);
                }
                else
                {
                    _wallSegmentProperties.skillEffectWallObjects[i].EnableWallObject(_wallSegmentProperties.initialSpawnTime);
                }
            }
        }

        _wallSegmentProperties.StartWallEffect();

        // Confusion is switched on only for walls built from line markers, not for Auto walls.
        if (currentSkill.activationMethod != SkillActivationMethod.Auto)
        {
            _wallSegmentProperties.EnableWallConfusion();
        }

        // Anchors are dropped so the next wall starts from an empty list.
        _creatureWall.Clear();

        //Move State Out
        EndState();
        yield return null;
    }

    protected IEnumerator Shielding()
    {
        //If another shield already exists, remove it.
        if (_activeShields.Count > 0)
        {
            for (int i = 0; i < _activeShields.Count; i++)
            {
                _activeShields[i].StopShield();
            }

            _activeShields.Clear();
        }

        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        GameObject _shieldSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].castSkillEffect, _creatureTransform.position, _creatureTransform.rotation);
        SkillEffectShield _shieldSkillEffectCastInfo = _shieldSkillEffect.GetComponent<SkillEffectShield>();

        // The shield is handed this creature and listed in _activeShields; RemoveActiveShield
        // takes it back out.
        _shieldSkillEffectCastInfo.StartShield(this, _shieldSkillEffect.transform.eulerAngles);
        // Listing it lets the next shield or a melee stop it.
        _activeShields.Add(_shieldSkillEffectCastInfo);

        EndState();
        yield return null;
    }

    protected IEnumerator Buffing()
    {
        // Buffs and debuffs end their state in the same frame; only the cooldown Job keeps
        // running.
        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        // Spawned at ground level, the creature's y minus its agent offset plus 0.01: y 1.5 with
        // offset 1.4 gives 0.11.
        GameObject _buffSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].castSkillEffect, new Vector3(_creatureTransform.position.x, _creatureTransform.position.y - _navAgent.baseOffset + 0.01f, _creatureTransform.position.z), _creatureTransform.rotation);
        SkillEffectBuff _buffSkillEffectCastInfo = _buffSkillEffect.GetComponent<SkillEffectBuff>();

        _buffSkillEffectCastInfo.StartBuff(this);

        EndState();
        yield return null;
    }

    protected IEnumerator Debuffing()
    {
        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false));

        GameObject _debuffSkillEffectCast = TrashMan.spawn(creatureInfo.skills[_currentSkillID].castSkillEffect, new Vector3(_creatureTransform.position.x, _creatureTransform.position.y - _navAgent.baseOffset + 0.01f, _creatureTransform.position.z), _creatureTransform.rotation);
        SkillEffectDebuff _debuffSkillEffectCastInfo = _debuffSkillEffectCast.GetComponent<SkillEffectDebuff>();

        GameObject _debuffSkillEffectHit = TrashMan.spawn(creatureInfo.skills[_currentSkillID].hitSkillEffect, new Vector3(opponentCreature._creatureTransform.position.x, opponentCreature._creatureTransform.position.y - _navAgent.baseOffset + 0.01f, opponentCreature._creatureTransform.position.z), opponentCreature._creatureTransform.rotation);
        SkillEffectDebuff _debuffSkillEffectHitInfo = _debuffSkillEffectHit.GetComponent<SkillEffectDebuff>();

        // StartDebuff receives this creature and the hit effect placed under the opponent, so the
        // cast side drives both.
        _debuffSkillEffectCastInfo.StartDebuff(this, _debuffSkillEffectHitInfo);

        EndState();
        yield return null;
    }

    protected virtual IEnumerator GettingKnockedBack()
    {
        // Carries the creature to the _knockbackTarget set by ReceiveSkillEffect with the hit's
        // movement profile, other skills silenced. It then lands and waits out confusion, and
        // either dies or ends the state.
        arenaController.cblManager.audioController.CreatureOuch(Fabric.EventAction.PlaySound, 1f);

        SetCreatureColliderSize(CreatureColliderSize.Normal);

        SilenceSkills();

        if (_navAgent.enabled)
        {
            _navAgent.Stop();
            _navAgent.ResetPath();
        }

        _navAgent.enabled = false;
        _navAgent.acceleration = _currentCreatureMovement.startAcceleration;
        _navAgent.speed = _currentCreatureMovement.startSpeed;

        NavMeshHit _knockBackNavMeshHit;

        // NavMesh.Raycast returns true when an edge lies on the way, so the target is pulled in to
        // that edge and then snapped within 1 of the navmesh.
        if (NavMesh.Raycast(_creatureTransform.position, _knockbackTarget, out _knockBackNavMeshHit, NavMesh.AllAreas))
        {
            _knockbackTarget = _knockBackNavMeshHit.position;
        }

        NavMesh.SamplePosition(_knockbackTarget, out _knockBackNavMeshHit, 1f, NavMesh.AllAreas);
        _knockbackTarget = _knockBackNavMeshHit.position;

        _navAgent.enabled = true;
        _navAgent.SetDestination(_knockbackTarget);

        if (_currentCreatureMovement.speedTween != LeanTweenType.notUsed)
        {
            _speedTweenID = LeanTween.value(this.gameObject, TweenSpeed, _currentCreatureMovement.startSpeed, _currentCreatureMovement.endSpeed, _currentCreatureMovement.tweenTime).setEase(_currentCreatureMovement.heightTween).id;
        }

        if (_currentCreatureMovement.accelerationTween != LeanTweenType.notUsed)
        {
            _accelerationTweenID = LeanTween.value(this.gameObject, TweenAcceleration, _currentCreatureMovement.startAcceleration, _currentCreatureMovement.endAcceleration, _currentCreatureMovement.tweenTime).setEase(_currentCreatureMovement.heightTween).id;
        }

        if (_currentCreatureMovement.heightTween != LeanTweenType.notUsed)
        {
            // The height tween repeats twice in ping-pong mode, one rise and one fall.
            _heightTweenID = LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, _currentCreatureMovement.height, _currentCreatureMovement.tweenTime).setRepeat(2).setLoopPingPong().setEase(_currentCreatureMovement.heightTween).id;
        }

        Vector3 startPos = _creatureTransform.transform.position;
        float _distanceToFinalKnockbackLocation = Vector3.Distance(_creatureTransform.position, _knockbackTarget);
        _tempMovementTarget = _knockbackTarget;
        _tempMovementTarget.y = _creatureTransform.position.y;

        Vector3 groundDistancePosition = _creatureTransform.position;

        // The flight gives up after 1.5 s if the target is never reached.
        float failSafeTimer = 0f;

        while (Vector3.Distance(_creatureTransform.transform.position, _knockbackTarget) > 0.01f)
        {
            failSafeTimer += Time.deltaTime;

            if (failSafeTimer > 1.5f)
            {
                break;
            }

            // Once energy is below zero, the target becomes the current position, so the next
            // distance test ends the flight in place.
            if (battleStats.energy < 0f)
            {
                _knockbackTarget = _creatureTransform.position;
            }

            _tempMovementTarget.y = _creatureTransform.position.y;

            _gizmoTarget = groundDistancePosition;

            // The travelled-distance test uses the position at height 0.5. _gizmoTarget shows the
            // value from the frame before.
            groundDistancePosition = _creatureTransform.position;
            groundDistancePosition.y = 0.5f;
            // Landing near the target with a height tween running cancels just that tween and
            // leaves the loop.
            if ((_creatureTransform.position - _tempMovementTarget).sqrMagnitude < 0.05f && _currentCreatureMovement.heightTween != LeanTweenType.notUsed)
            {
                LeanTween.cancel(this.gameObject, _heightTweenID);
                break;
            }

            // Once travelled plus 0.25 passes the knock distance, every tween is cancelled and the
            // height is brought down over 0.25 s per unit left.
            if (Vector3.Distance(groundDistancePosition, startPos) + _creatureGravity > Vector3.Distance(startPos, _knockbackTarget))
            {
                LeanTween.cancel(this.gameObject);

                LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, MaximumBaseOffset, _distanceToFinalKnockbackLocation * _creatureGravity);
                break;
            }

            _distanceToFinalKnockbackLocation = Vector3.Distance(_creatureTransform.position, _knockbackTarget);

            yield return null;
        }

        // A body still in the air after the flight gets its own drop tween.
        if (_navAgent.baseOffset > MaximumBaseOffset)
        {
            _distanceToFinalKnockbackLocation = Vector3.Distance(_creatureTransform.position, _knockbackTarget);

            LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, MaximumBaseOffset, _distanceToFinalKnockbackLocation * _creatureGravity);
        }

        float dropTimer = 0f;

        // Waits for the drop: up to 3 s, or until within 0.1 of the target.
        while (_navAgent.baseOffset > MaximumBaseOffset)
        {
            dropTimer += Time.deltaTime;

            if (dropTimer > 3f)
            {
                break;
            }

            if (Vector3.Distance(_creatureTransform.transform.position, _knockbackTarget) < 0.1f)
            {
                break;
            }

            yield return null;
        }

        // The landing is settled once bouncesOnLanding is no more than _bounceCounter, and the
        // counter goes back to 0.
        if (_currentCreatureMovement.bouncesOnLanding <= _bounceCounter)
        {
            _bounceCounter = 0;

            // Points _moveTarget at the landing spot so a later Moving does not head for the old
            // target.
            _moveTarget = transform.position;

            // Death or recovery waits until the Confused visual has cleared.
            while (creatureEffectsVisuals.Confused)
            {
                yield return null;
            }

            // Faces the hit origin, then probes 1.5 units away from it. A navmesh edge inside that
            // distance makes _diedOnTheSpot true, and open ground makes it false.
            if (battleStats.energy < 0f)
            {
                Quaternion _deathAngle = Quaternion.LookRotation(_knockbackOrigin - _creatureTransform.position);
                _creatureTransform.rotation = _deathAngle;

                Vector3 _deathMovementVector = _creatureTransform.position - _knockbackOrigin;

                Ray _targetRay = new Ray(_creatureTransform.position, _deathMovementVector);
                Vector3 deathMovmentPosition = _targetRay.GetPoint(1.5f);

                NavMeshHit deathHit;

                if (NavMesh.Raycast(_creatureTransform.position, deathMovmentPosition, out deathHit, NavMesh.AllAreas))
                {
                    _diedOnTheSpot = true;
                }
                else
                {
                    _diedOnTheSpot = false;
                }

                // Dead is accepted from any state.
                creatureState = CreatureState.Dead;
            }
            else
            {
                // Survivors regain their skills and return to Idle through EndState.
                UnsilenceSkills();
                EndState();
            }
        }

        yield return null;
    }

    /// <summary>
    /// From Dead, CanTransitionState still accepts Waiting, Celebrating, Evading, TransitionToMove,
    /// Dead, Resetting and ChargingSuper. It refuses Idle, Moving, Dashing, knockback and the
    /// attack states, so Resetting from ResetCreatureForNextRound is the way back into play.
    /// </summary>
    protected IEnumerator Dead()
    {
        arenaController.cblManager.audioController.CreatureNegative(Fabric.EventAction.PlaySound, 1f);

        DeselectCurrentSkill();

        _navAgent.enabled = true;
        _navAgent.Stop();
        _navAgent.ResetPath();
        _navAgent.enabled = false;
        _navAgent.enabled = true;

        SetCreatureColliderSize(CreatureColliderSize.Normal);

        _creatureAnimator.UpdateMoveSpeed(0f);
        _creatureAnimator.StartDeath(_diedOnTheSpot);

        // Loops forever so the state holds until a transition kills the Job.
        while (true)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Finishes after one frame and leaves the creature in ChargingSuper.
    /// </summary>
    protected IEnumerator ChargingSuper()
    {
        yield return null;
    }
    #endregion
    #region Creature Control Functions
    #region Command 

    //Command, AI, RemoteCommand
    public virtual void CheckSkillCanBeUsed(int skillNumber)
    {
        // A skill must have cooled down and not be silenced; otherwise the request is ignored.
        // Selecting Auto skills fires them through PrepareSkill, while the rest wait for a
        // ReceiveTarget call.
        if (creatureInfo.skills[skillNumber].hasCooledDown && !creatureInfo.skills[skillNumber].isSilenced)
        {
            // Choosing a new skill changes the selection. Choosing the skill already selected
            // while ChargingSuper first drops back to Idle, and then PrepareSkill runs again.
            if (_selectedSkillID != skillNumber)
            {
                _selectedSkillID = skillNumber;
            }
            else if (_creatureState == CreatureState.ChargingSuper)
            {
                creatureState = CreatureState.Idle;
            }

            // Selection is refreshed from the array even when the id did not change.
            _selectedSkill = creatureInfo.skills[_selectedSkillID];
            PrepareSkill();
        }
        else
        {
            return;
        }
    }

    //Command
    public void ReceiveTargetPosition(Vector3 vectorIn)
    {
        // Turns a chosen point into action by the selected skill's medium. Pinpoint melee charges
        // toward it, Pinpoint projectiles fire at it, Pinpoint evades go there, and AOE lands
        // there whatever the activation. Dash, Wall and the other melee and projectile activations
        // just walk there. Shield and non-Pinpoint evades ignore the point.
        switch (_selectedSkill.medium)
        {
            case SkillMedium.Dash:
                moveTarget = vectorIn;
                break;

            case SkillMedium.Melee:

                // Only the direction toward the point is kept; the charge length comes from the
                // skill's movement distance.
                if (_selectedSkill.activationMethod == SkillActivationMethod.Pinpoint)
                {
                    MakeSelectedSkillTheCurrentSkill();

                    _dashDirection = (vectorIn - _creatureTransform.position).normalized;

                    creatureState = CreatureState.Meleeing;
                }
                else
                {
                    moveTarget = vectorIn;
                }

                break;

            case SkillMedium.Projectile:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Pinpoint)
                {
                    MakeSelectedSkillTheCurrentSkill();

                    _projectileTarget = vectorIn;

                    creatureState = CreatureState.Projectiling;
                }
                else
                {
                    moveTarget = vectorIn;
                }

                break;

            case SkillMedium.Evade:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Pinpoint)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    // During an evade the point is only stored as moveTarget, because
                    // CanTransitionState refuses Moving from Evading.
                    if (_creatureState == CreatureState.Evading)
                    {
                        moveTarget = vectorIn;
                    }
                    else
                    {
                        _evadeTarget = vectorIn;
                        creatureState = CreatureState.Evading;
                    }
                }

                break;
            case SkillMedium.Wall:
                moveTarget = vectorIn;
                break;
            case SkillMedium.AreaOfEffect:
                // AOE needs no travel: the skill becomes current and the state starts on this
                // call.
                MakeSelectedSkillTheCurrentSkill();

                _aoEtarget = vectorIn;

                creatureState = CreatureState.AreaOfEffecting;

                break;

            case SkillMedium.Shield:
                break;

            default:

                break;
        }
    }

    //Command
    public virtual void ReceiveTargetDirection(Vector3 vectorIn)
    {
        //when target direction is hit, do following
        switch (_selectedSkill.medium)
        {
            // Dash skills start the dash straight from the direction.
            case SkillMedium.Dash:
                MakeSelectedSkillTheCurrentSkill();
                _dashDirection = vectorIn;
                creatureState = CreatureState.Dashing;
                break;

            case SkillMedium.Melee:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Directional)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    _dashDirection = vectorIn;
                    creatureState = CreatureState.Meleeing;
                }

                // For Pinpoint melee and projectile, a direction means a plain dash with skill 0,
                // and the selected skill stays selected.
                if (_selectedSkill.activationMethod == SkillActivationMethod.Pinpoint)
                {
                    MakeDashSkillTheCurrentSkill();
                    _dashDirection = vectorIn;
                    creatureState = CreatureState.Dashing;
                }

                break;

            case SkillMedium.Projectile:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Directional)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    _dashDirection = vectorIn;
                    creatureState = CreatureState.Projectiling;
                }

                if (_selectedSkill.activationMethod == SkillActivationMethod.Pinpoint)
                {
                    MakeDashSkillTheCurrentSkill();
                    _dashDirection = vectorIn;
                    creatureState = CreatureState.Dashing;
                }

                break;

            case SkillMedium.Evade:
                break;

            case SkillMedium.Wall:
                break;

            case SkillMedium.AreaOfEffect:

                // An AOE direction dashes first with skill 0 and queues the AOE for
                // DeselectCurrentSkill to reselect once the dash ends. An exhausted creature
                // ignores the request.
                if (!exhaustedDash)
                {
                    MakeDashSkillTheCurrentSkill(_selectedSkill, _selectedSkillID);
                    _dashDirection = vectorIn;
                    creatureState = CreatureState.Dashing;
                }

                break;

            case SkillMedium.Shield:
                break;

            default:

                break;
        }
    }
    //Command
    public virtual void ReceiveLineMarkers(List<GameObject> lineMarkers)
    {
        // Only Wall skills use the markers. If CanTransitionState refuses Walling, the markers
        // appended here stay, and the next call adds to them.
        switch (_selectedSkill.medium)
        {
            case SkillMedium.Dash:
                break;
            case SkillMedium.Melee:
                break;
            case SkillMedium.Projectile:
                break;
            case SkillMedium.Evade:
                break;
            case SkillMedium.Wall:

                MakeSelectedSkillTheCurrentSkill();

                for (int i = 0; i < lineMarkers.Count; i++)
                {
                    _creatureWall.Add(lineMarkers[i]);
                }

                //end prep, initiate State                
                creatureState = CreatureState.Walling;

                break;

            case SkillMedium.AreaOfEffect:
                break;

            case SkillMedium.Shield:
                break;

            default:

                break;
        }
    }
    #endregion

    public void ResetCreatureEnergyLevel(MatchController.EnergyResetType resetType)
    {
        switch(resetType)
        {
            case MatchController.EnergyResetType.ResetToStart:

                battleStats.energy = _startingEnergy;

                break;

            case MatchController.EnergyResetType.Boost:

                // Boost sets energy to (stats.energy / 100) × 50.
                battleStats.energy = (creatureInfo.stats.energy/100)*50;

                break;
            case MatchController.EnergyResetType.Maintain:

                //We're gonna leave this one empty

                break;
        }

        // Both sliders jump to the new value together, with no trailing shock animation.
        creatureEnergySlider.value = battleStats.energy;
        creatureEnergyShockSlider.value = battleStats.energy;

        UpdateCreatureEnergyColour();
    }

    /// <summary>
    /// Stops a pending celebration, returns to the spawn point and enters Resetting, which
    /// CanTransitionState always accepts.
    /// </summary>
    public virtual void ResetCreatureForNextRound()
    {
        //Stop Celebration
        if(waitingToCelebrate!= null)
        {
            waitingToCelebrate.kill();
        }

        // Warp only works on an enabled agent, hence the line before it.
        _navAgent.enabled = true;
        _navAgent.Warp(currentSpawnPosition);
        creatureState = CreatureState.Resetting;
    }

    #region Creature Interaction

    /// <summary>
    /// Entry point for hits from the opponent. Only the first property's position and energy decide
    /// knockback. While evading, CanTransitionState refuses knockback and the properties are
    /// skipped, so an evade ignores the whole hit.
    /// </summary>
    public virtual void ReceiveSkillEffect(SkillEffectProperty[] skillEffectProperties, CreatureMovement skillEffectMovement = null)
    {
        //only adopt new movement info from skill effect if it exists
        if (skillEffectMovement != null)
        {
            // A null movement keeps the last profile in _currentCreatureMovement, and knockback
            // distance then comes from that.
            skillEffectMovement.SetCreatureMovement(_currentCreatureMovement);
        }


        // Moving the hit point to this creature's height makes the push horizontal.
        skillEffectProperties[0].skillEffectPosition.y = _creatureTransform.position.y;

        // Only damaging hits push. Example: hit at (0,0,0), creature at (2,0,0), distance 3 gives
        // a knockback target at (5,0,0).
        if (skillEffectProperties[0].energy < 0f)
        {
            Vector3 _damageVector = _creatureTransform.transform.position - skillEffectProperties[0].skillEffectPosition;
            Ray _targetRay = new Ray(_creatureTransform.position, _damageVector);


            _knockbackTarget = _targetRay.GetPoint(_currentCreatureMovement.distance);
            _knockbackOrigin = skillEffectProperties[0].skillEffectPosition;

            // Outside RoundInProgress the target is stored but no knockback starts.
            if (arenaController.matchController.matchState == MatchState.RoundInProgress)
            {
                creatureState = CreatureState.GettingKnockedBack;
            }
        }

        if (_creatureState != CreatureState.Evading)
        {
            AddSkillEffectProperties(skillEffectProperties);
        }
    }

    /// <summary>
    /// During a dash, melee or knockback the agent is mid-tween, so the new limits are only stored
    /// and take effect at the next ResetCreatureNavAgentStats, which EndState calls.
    /// </summary>
    public void SetMaximumNavAgentStats(float acceleration, float speed)
    {
        MaximumAcceleration = acceleration;
        _maximumSpeed = speed;

        if (creatureState != CreatureState.Dashing && creatureState != CreatureState.Meleeing && creatureState != CreatureState.GettingKnockedBack)
        {
            ResetCreatureNavAgentStats();
        }
    }

    /// <summary>
    /// Shifts the resting height and applies it at once. Resetting throws the change away by
    /// copying the measured height back.
    /// </summary>
    public void SetMaximumBaseOffSet(bool increase, float offsetAdjustment)
    {
        if (increase)
        {
            _maximumBaseOffset += offsetAdjustment;
        }
        else
        {
            _maximumBaseOffset -= offsetAdjustment;
        }

        _navAgent.baseOffset = _maximumBaseOffset;
    }

    /// <summary>
    /// Damage multiplier against an incoming type: it starts at 1, adds 0.8 × this creature's share
    /// of the two types listed for that incoming type, and subtracts 0.8 × its share of the
    /// incoming type itself. Example: Hydro against Avian 0.5 and Hydro 0.25 gives 1 + 0.4 − 0.2 =
    /// 1.2.
    /// </summary>
    public float CalculateSkillMultiplier(SkillEffectType typeIn)
    {
        float trait = 1;
        
        switch (typeIn)
        {
            case SkillEffectType.Animal:

                trait = trait + GetValueOfAttribute(SkillEffectType.Botanical, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Rock, 0.8f);

                break;

            case SkillEffectType.Hydro:

                trait = trait + GetValueOfAttribute(SkillEffectType.Avian, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Magma, 0.8f);

                break;

            case SkillEffectType.Avian:

                trait = trait + GetValueOfAttribute(SkillEffectType.Animal, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Magma, 0.8f);

                break;

            case SkillEffectType.Botanical:

                trait = trait + GetValueOfAttribute(SkillEffectType.Hydro, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Rock, 0.8f);

                break;

            case SkillEffectType.Magma:

                trait = trait + GetValueOfAttribute(SkillEffectType.Ice, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Electro, 0.8f);

                break;

            case SkillEffectType.Ice:

                trait = trait + GetValueOfAttribute(SkillEffectType.Botanical, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Electro, 0.8f);

                break;

            case SkillEffectType.Rock:

                trait = trait + GetValueOfAttribute(SkillEffectType.Avian, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Ice, 0.8f);

                break;

            case SkillEffectType.Electro:

                trait = trait + GetValueOfAttribute(SkillEffectType.Animal, 0.8f);
                trait = trait + GetValueOfAttribute(SkillEffectType.Hydro, 0.8f);

                break;
        }
        // A type with no case above, such as Random, only gets this subtraction.
        trait = trait - GetValueOfAttribute(typeIn, 0.8f);

        return trait;
    }


    /// <summary>
    /// GetAttributes keeps one entry per type, so the first match is the only one; an absent type
    /// gives 0.
    /// </summary>
    public float GetValueOfAttribute(SkillEffectType typeIn, float multiplier)
    {
        for (int i = 0; i < attributes.Length; i++)
        {
            if (attributes[i].type == typeIn)
            {
                return (attributes[i].value * multiplier);
            }
        }
        return 0f;
    }

    #endregion
    #region Creature State Helpers
    /// <summary>
    /// Removes the shield from the list without stopping it.
    /// </summary>
    public void RemoveActiveShield(SkillEffectShield shieldToRemove)
    {
        _activeShields.Remove(shieldToRemove);
    }

    public void GetSuckedUp()
    {
        _creatureAnimator.StartSuckUp();
    }

    public void GetSuckedDown()
    {
        if (_creatureAnimator == null)
        {
            _creatureAnimator = GetComponent<CreatureAnimator>();
        }
        else
        {
            _creatureAnimator.StartSuckDown();
        }
    }
    #endregion

    /// <summary>
    /// Auto skills fire as soon as they are selected. Each medium's Auto branch makes the selection
    /// current and enters its state. Melee and projectile super moves go to ChargingSuper instead,
    /// and Auto AOE targets the opponent's current position. Dash and non-Auto skills do nothing
    /// here and wait for input.
    /// </summary>
    protected virtual void PrepareSkill() 
    {
        switch (_selectedSkill.medium)
        {
            case SkillMedium.Dash:
                break;

            case SkillMedium.Melee:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    // Super moves only enter ChargingSuper; the selection is not made current
                    // here.
                    if (_selectedSkill.isSuperMove)
                    {
                        creatureState = CreatureState.ChargingSuper;
                    }
                    else
                    {
                        MakeSelectedSkillTheCurrentSkill();
                        creatureState = CreatureState.Meleeing;
                    }
                }
                break;

            case SkillMedium.Projectile:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    if (_selectedSkill.isSuperMove)
                    {
                        creatureState = CreatureState.ChargingSuper;
                    }
                    else
                    {
                        MakeSelectedSkillTheCurrentSkill();
                        creatureState = CreatureState.Projectiling;
                    }
                }

                break;

            case SkillMedium.Evade:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    creatureState = CreatureState.Evading;
                }

                break;

            case SkillMedium.Wall:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    creatureState = CreatureState.Walling;
                }

                break;

            case SkillMedium.AreaOfEffect:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    _aoEtarget = opponentCreature._creatureTransform.position;
                    creatureState = CreatureState.AreaOfEffecting;
                }

                break;

            case SkillMedium.Shield:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    creatureState = CreatureState.Shielding;
                }
                break;

            case SkillMedium.Buff:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    creatureState = CreatureState.Buffing;
                }
                    
                break;

            case SkillMedium.Debuff:

                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    creatureState = CreatureState.Debuffing;
                }

                break;
        }
    }

    /// <summary>
    /// Allow-list checked on the requested state, with false meaning ignore. Idle is allowed from
    /// anything but Dead and Celebrating. Moving is blocked during a dash, melee, projectile,
    /// knockback, evade or death. Dashing is blocked during knockback or death, and knockback
    /// during an evade or death. The attack states need Moving, Idle or Waiting, and melee also
    /// Celebrating. The remaining states are always allowed.
    /// </summary>
    protected virtual bool CanTransitionState(CreatureState newState, CreatureState oldState)
    {
        if (newState == CreatureState.Idle)
        {
            if (oldState != CreatureState.Dead && oldState != CreatureState.Celebrating)
            {
                return true;
            }
        }
        //waiting state is when the creature has been stopped from idle
        if (newState == CreatureState.Waiting)
        {
            return true;
        }

        if (newState == CreatureState.Celebrating)
        {
            return true;
        }

        // Moving from Moving passes, which restarts the walk toward a new target.
        if (newState == CreatureState.Moving)
        {
            //check a few exceptions... to avoid interrupting key states
            if (oldState != CreatureState.Dashing && oldState != CreatureState.Meleeing && oldState != CreatureState.Projectiling && oldState != CreatureState.GettingKnockedBack && oldState != CreatureState.Evading && oldState != CreatureState.Dead)
            {
                return true;
            }
        }

        if (newState == CreatureState.Dashing)
        {
            if (oldState != CreatureState.GettingKnockedBack && oldState != CreatureState.Dead)
            {
                return true;
            }
        }

        if (newState == CreatureState.Evading)
        {
            return true;
        }

        // An attack state never follows another action directly; the first must hand back to Idle
        // through EndState.
        if (newState == CreatureState.Meleeing)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                || oldState == CreatureState.Celebrating
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        if (newState == CreatureState.Projectiling)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        if (newState == CreatureState.TransitionToMove)
        {
            return true;
        }

        if (newState == CreatureState.GettingKnockedBack)
        {
            if (oldState != CreatureState.Evading && oldState != CreatureState.Dead)
            {
                return true;
            }
        }

        // Dead is accepted from any state, Dead included.
        if (newState == CreatureState.Dead)
        {
            return true;
        }

        if (newState == CreatureState.AreaOfEffecting)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        if (newState == CreatureState.Walling)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        if (newState == CreatureState.Shielding)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        if (newState == CreatureState.Buffing)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        if (newState == CreatureState.Debuffing)
        {
            //check a few exceptions
            if (oldState == CreatureState.Moving
                || oldState == CreatureState.Idle
                || oldState == CreatureState.Waiting
                )
            {
                return true;
            }
            else
            {
                if (Debug.isDebugBuild) { Debug.Log("cannot switch creature state"); }
            }
        }

        // Resetting is accepted from any state, which is how round resets override Dead and
        // Celebrating.
        if (newState == CreatureState.Resetting)
        {
            return true;
        }

        if (newState == CreatureState.ChargingSuper)
        {
            return true;
        }

        // Anything not listed above, such as Idle from Dead, is refused.
        return false;
    }
    #endregion

    #region Creature Framework
    protected void MakeCurrentSkillNull()
    {
        _currentSkillID = 0;
        currentSkill = null;
    }

    protected void MakeSelectedSkillTheCurrentSkill()
    {
        currentSkill = _selectedSkill;
        _currentSkillID = _selectedSkillID;
    }

    /// <summary>
    /// Restores the selection after an action: normally skill 0, but after an AOE-direction dash
    /// the queued AOE is selected once and the flag clears.
    /// </summary>
    public virtual void DeselectCurrentSkill()
    {
        if (!_selectAOEafterDash)
        {
            _selectedSkill = creatureInfo.skills[0];
            _selectedSkillID = 0;
        }
        else
        {
            _selectedSkill = _selectedAOE;
            _selectedSkillID = _selectedAOEid;
            _selectAOEafterDash = false;
        }
    }

    /// <summary>
    /// Runs skill 0 without touching _selectedSkill, so the selection survives the dash until
    /// EndState deselects it.
    /// </summary>
    protected void MakeDashSkillTheCurrentSkill()
    {
        currentSkill = creatureInfo.skills[0];
        _currentSkillID = 0;
    }

    /// <summary>
    /// Skill 0 runs now and the AOE waits in _selectedAOE for DeselectCurrentSkill.
    /// </summary>
    protected void MakeDashSkillTheCurrentSkill(Skill aoeSelected, int aoeSkillID)
    {
        _selectAOEafterDash = true;
        _selectedAOE = aoeSelected;
        _selectedAOEid = aoeSkillID;
        currentSkill = creatureInfo.skills[0];
        _currentSkillID = 0;
    }

    /// <summary>
    /// Shared exit for the action coroutines. Every LeanTween on this object is cancelled first, so
    /// no tween writes speed, acceleration or height after the limits are restored. Then the
    /// selection resets, currentSkill clears, and the creature returns to Idle unless it is Waiting
    /// or Resetting.
    /// </summary>
    protected void EndState()
    {
        // The selection reset below picks up a queued AOE, and clearing currentSkill stops further
        // trigger hits.
        LeanTween.cancel(this.gameObject);
        ResetCreatureNavAgentStats();
        DeselectCurrentSkill();
        MakeCurrentSkillNull();
        CheckIfMoveTargetHasChanged();
    }

    /// <summary>
    /// Refills the bar, clears exhaustion, halts the agent and animator and restores agent limits.
    /// </summary>
    protected virtual void CreatureRoundFinished()
    {
        exhaustedDash = false;
        dashEnergyAmount = dashBarMax;

        _navAgent.Stop();
        _creatureAnimator.Stop();
        ResetCreatureNavAgentStats();
        // Writes the field directly, bypassing the setter, so ExitState does not run and any state
        // Job keeps running.
        _creatureState = CreatureState.Waiting;
    }

    /// <summary>
    /// Puts the agent back on the current maxima and turns automatic off-mesh link crossing back
    /// off.
    /// </summary>
    protected void ResetCreatureNavAgentStats()
    {
        _navAgent.speed = _maximumSpeed;
        _navAgent.acceleration = MaximumAcceleration;
        _navAgent.baseOffset = _maximumBaseOffset;
        _navAgent.autoTraverseOffMeshLink = false;
    }
    #endregion

    //Property Effects
    #region SkillEffectPropertyEffects
    void AddSkillEffectProperties(SkillEffectProperty[] skillEffectProperties)
    {
        // Each incoming property becomes a new object from SkillEffectProperty.DeepCopy. A
        // property whose IDhash is already active is dropped, so a repeated hit neither stacks nor
        // extends it.
        for (int i = 0; i < skillEffectProperties.Length; i++)
        {
            SkillEffectProperty newSkillEffectProperty = SkillEffectProperty.DeepCopy(skillEffectProperties[i]);

            // The object stored in the list is the same one handed to the coroutine, so
            // RemoveSkillEffectProperty can change it while the coroutine runs.
            if (!activeSkillEffectPropertiesIDs.Contains(newSkillEffectProperty.IDhash))
            {
                activeSkillEffectProperties.Add(newSkillEffectProperty);
                activeSkillEffectPropertiesIDs.Add(newSkillEffectProperty.IDhash);

                effectProperty = new Job(ProcessSkillEffectProperties(newSkillEffectProperty));
            }
        }
    }

    /// <summary>
    /// One coroutine per property. Timed properties remove themselves when their duration runs out.
    /// Instant energy removes itself after 0.25 s. Other zero-duration properties stay until
    /// RemoveSkillEffectProperty or the round-end sweep.
    /// </summary>
    IEnumerator ProcessSkillEffectProperties(SkillEffectProperty skillEffectProperty)
    {
        // In godMode nothing is applied, but the property still sits in the active lists until
        // removed.
        if (!godMode)
        {
            switch (skillEffectProperty.attribute)
            {
                case SkillEffectAttribute.Energy:

                    // Try-before-you-buy matches take no energy change, and the property stays
                    // listed.
                    if (arenaController.matchInfo.matchType == MatchType.TryBeforeYouBuy)
                        break;

                    // Damage over time: about every 0.1 s it applies energy / 10 scaled by type
                    // multiplier, opponent attack and own defence, so roughly the scaled energy
                    // each second. Example: −20, multiplier 1, attack 1.2, defence 1.0 gives −2.4
                    // per tick, about −24 per second.
                    if (skillEffectProperty.duration > 0f)
                    {
                        float timer = 0f;
                        float secondTimer = 0f;

                        // Set to 1 only so the toast check, which skips zero changes, shows it.
                        skillEffectProperty.actualChangeAmount = 1;

                        AddToast(skillEffectProperty);

                        creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);

                        // The shock slider's fill is hidden while damage ticks; at the end it is
                        // synced and shown again.
                        creatureEnergyShockSlider.fillRect.GetComponent<UnityEngine.UI.Image>().enabled = false;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            secondTimer += Time.deltaTime;

                            // The tick waits until a little over 0.1 s has built up, so a 1 s
                            // effect lands about nine or ten ticks.
                            if (secondTimer > 0.1f)
                            {
                                float energyChange = skillEffectProperty.energy / 10f;

                                energyChange *= CalculateSkillMultiplier(skillEffectProperty.skillEffectType);

                                energyChange *= opponentCreature.MaximumAttackPower;

                                energyChange /= MaximumDefencePower;

                                battleStats.energy += energyChange;
                                creatureEnergySlider.value = battleStats.energy;
                                secondTimer = 0f;
                                UpdateCreatureEnergyColour();
                            }
                            yield return null;
                        }

                        // Synced and shown again so the bar has no leftover trail after the ticks.
                        creatureEnergyShockSlider.value = creatureEnergySlider.value;
                        creatureEnergyShockSlider.fillRect.GetComponent<UnityEngine.UI.Image>().enabled = true;

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }
                    else
                    {
                        // Instant change: energy × type multiplier × opponent attack ÷ own
                        // defence. Example: −30 × 1.2 × 1.5 / 1.8 = −30.
                        skillEffectProperty.actualChangeAmount = skillEffectProperty.energy * CalculateSkillMultiplier(skillEffectProperty.skillEffectType);

                        skillEffectProperty.actualChangeAmount = skillEffectProperty.actualChangeAmount * opponentCreature.MaximumAttackPower;

                        skillEffectProperty.actualChangeAmount = skillEffectProperty.actualChangeAmount / MaximumDefencePower;

                        battleStats.energy += skillEffectProperty.actualChangeAmount;

                        creatureEnergySlider.value = battleStats.energy;

                        UpdateCreatureEnergyColour();

                        // Holds for 0.25 s and removes the property. The shock slider then eases
                        // toward a point 10 per cent below the energy slider, so it passes the
                        // target and stops, with a 2 s cap.
                        yield return _shockSliderWait;

                        RemoveSkillEffectProperty(skillEffectProperty);

                        float timer = 0f;

                        // Exits once the trailing slider is no more than 0.01 above the energy
                        // slider.
                        while ((creatureEnergyShockSlider.value + 0.01) > creatureEnergySlider.value)
                        {
                            timer += Time.deltaTime;

                            if (timer > 2f)
                            {
                                creatureEnergyShockSlider.value = creatureEnergySlider.value;
                                break;
                            }

                            // Each frame the trailing slider moves by 1.25 × deltaTime of the gap.
                            creatureEnergyShockSlider.value = Mathf.Lerp(creatureEnergyShockSlider.value, creatureEnergySlider.value - (creatureEnergySlider.value / 10), (1.25f * Time.deltaTime));

                            yield return null;
                        }
                    }
                    break;

                // percentageChange is added as a fraction: +20 adds 0.2, so 1.3 becomes 1.5. Its
                // sign picks the plus or minus visual.
                case SkillEffectAttribute.AttackPower:

                    skillEffectProperty.actualChangeAmount = 1f * skillEffectProperty.percentageChange / 100;

                    _maximumAttackPower += skillEffectProperty.actualChangeAmount;

                    // A zero change raises no toast and no visual, though the property is still
                    // listed.
                    if (skillEffectProperty.actualChangeAmount != 0)
                    {
                        AddToast(skillEffectProperty);

                        if (skillEffectProperty.percentageChange > 0)
                        {
                            skillEffectProperty.creatureVisualEffect = CreatureEffectVisual.AttackPlus;
                        }
                        else
                        {
                            skillEffectProperty.creatureVisualEffect = CreatureEffectVisual.AttackMinus;
                        }

                        creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);
                    }

                    // Zero duration keeps the change until the property is removed from outside.
                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }
                    break;

                // Same rules as attack: percent becomes a fraction added to defence, which divides
                // incoming energy changes.
                case SkillEffectAttribute.DefencePower:

                    skillEffectProperty.actualChangeAmount = 1f * skillEffectProperty.percentageChange / 100;

                    _maximumDefencePower += skillEffectProperty.actualChangeAmount;

                    if (skillEffectProperty.actualChangeAmount != 0)
                    {
                        AddToast(skillEffectProperty);

                        if (skillEffectProperty.percentageChange > 0)
                        {
                            skillEffectProperty.creatureVisualEffect = CreatureEffectVisual.DefencePlus;
                        }
                        else
                        {
                            skillEffectProperty.creatureVisualEffect = CreatureEffectVisual.DefenceMinus;
                        }

                        creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);
                    }

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }

                    break;

                // Change is movementSpeed × percent / 1000, on the same /10 scale as
                // _maximumSpeed: stat 12 with −50 gives −0.6, so 1.2 becomes 0.6.
                case SkillEffectAttribute.MovementSpeed:

                    skillEffectProperty.actualChangeAmount = ((float)creatureInfo.stats.movementSpeed) *  skillEffectProperty.percentageChange / 1000;

                    _maximumSpeed += skillEffectProperty.actualChangeAmount;

                    // Speed is held at 0.1 or above and written straight to the agent.
                    if(_maximumSpeed < 0.1f)
                    {
                        _maximumSpeed = 0.1f;
                    }

                    _navAgent.speed = _maximumSpeed;

                    AddToast(skillEffectProperty);
                    creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }

                    break;

                // Change is movementAcceleration × percent / 100: stat 8 with −25 gives −2. The
                // result is held at 1 or above and applied to the agent at once.
                case SkillEffectAttribute.MovementAcceleration:

                    skillEffectProperty.actualChangeAmount = ((float)creatureInfo.stats.movementAcceleration) * skillEffectProperty.percentageChange / 100;

                    _maximumAcceleration += skillEffectProperty.actualChangeAmount;

                    if(_maximumAcceleration<1)
                    {
                        _maximumAcceleration = 1;
                    }

                    _navAgent.acceleration = _maximumAcceleration;

                    // Only the Freezing visual starts here; other acceleration effects show a
                    // toast only.
                    if (skillEffectProperty.creatureVisualEffect == CreatureEffectVisual.Freezing)
                    {
                        creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);
                    }

                    AddToast(skillEffectProperty);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }

                    break;

                // Percent becomes a fraction added to camouflage, and bands pick a material for
                // body and attachments alike. Below 0.24 the stored materials come back, 0.24 to
                // 0.49 uses 25, up to 0.74 uses 50, up to 0.99 uses 75, and above 0.99 uses 100.
                // Example: +60 from 0 gives 0.6 and the 50 material.
                case SkillEffectAttribute.CamouflagePercentage:

                    skillEffectProperty.actualChangeAmount = 1f * skillEffectProperty.percentageChange / 100;

                    _maximumCamouflagePercentage += skillEffectProperty.actualChangeAmount;

                    //Simple Version, change Materials
                    if (_maximumCamouflagePercentage < 0.24f)
                    {
                        //default
                        _creatureRenderer.material = _defaultBaseShapeMaterial;

                        for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
                        {
                            _attachmentMeshRenderers[i].material = _attachmentMaterials[i];
                        }

                    }
                    if (_maximumCamouflagePercentage > 0.24f && _maximumCamouflagePercentage < 0.49f)
                    {
                        _creatureRenderer.material = _camoMaterial25;

                        for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
                        {
                            _attachmentMeshRenderers[i].material = _camoMaterial25;
                        }
                    }
                    if (_maximumCamouflagePercentage > 0.49f && _maximumCamouflagePercentage < 0.74f)
                    {
                        _creatureRenderer.material = _camoMaterial50;

                        for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
                        {
                            _attachmentMeshRenderers[i].material = _camoMaterial50;
                        }
                    }
                    if (_maximumCamouflagePercentage > 0.74f && _maximumCamouflagePercentage < 0.99f)
                    {
                        _creatureRenderer.material = _camoMaterial75;

                        for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
                        {
                            _attachmentMeshRenderers[i].material = _camoMaterial75;
                        }
                    }
                    if (_maximumCamouflagePercentage > 0.99f)
                    {
                        _creatureRenderer.material = _camoMaterial100;

                        for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
                        {
                            _attachmentMeshRenderers[i].material = _camoMaterial100;
                        }
                    }

                    AddToast(skillEffectProperty);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }
                    break;

                // Percent as a fraction added to the dash refill rate, so +50 adds 0.5 units per
                // second.
                case SkillEffectAttribute.AgilityRate:

                    skillEffectProperty.actualChangeAmount = 1f * skillEffectProperty.percentageChange / 100;

                    _maximumAgilityRate += skillEffectProperty.actualChangeAmount;

                    AddToast(skillEffectProperty);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }

                    break;

                // Change is cooldownRate × percent / 100, added to the countdown multiplier.
                case SkillEffectAttribute.CooldownRate:

                    skillEffectProperty.actualChangeAmount = ((float)creatureInfo.stats.cooldownRate) * skillEffectProperty.percentageChange / 100;

                    _maximumCooldownRate += skillEffectProperty.actualChangeAmount;

                    AddToast(skillEffectProperty);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }

                    break;

                // _silencedThroughSkillEffect keeps UnsilenceSkills from lifting this silence
                // until the property is removed.
                case SkillEffectAttribute.Silence:

                    skillEffectProperty.actualChangeAmount = 1f;

                    _silencedThroughSkillEffect = true;
                    SilenceSkills();

                    creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);

                    AddToast(skillEffectProperty);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;
                        
                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }
                    break;

                // Confused silences the same way; GettingKnockedBack also waits on the Confused
                // visual before ending.
                case SkillEffectAttribute.Confused:

                    skillEffectProperty.actualChangeAmount = 1f;

                    _silencedThroughSkillEffect = true;
                    SilenceSkills();

                    creatureEffectsVisuals.StartEffect(skillEffectProperty.creatureVisualEffect);

                    AddToast(skillEffectProperty);

                    if (skillEffectProperty.duration > 0)
                    {
                        float timer = 0f;

                        while (timer < skillEffectProperty.duration)
                        {
                            timer += Time.deltaTime;
                            yield return null;
                        }

                        RemoveSkillEffectProperty(skillEffectProperty);
                    }
                    break;

                // Custom properties change nothing here and stay listed until removed.
                case SkillEffectAttribute.Custom:
                    break;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Puts the outline material on the body and every collected attachment renderer.
    /// </summary>
    public void AddOutline()
    {
        _creatureRenderer.material = _outlineMaterial;

        foreach (MeshRenderer _tempAttachmentMeshRenderer in _attachmentMeshRenderers)
        {
            _tempAttachmentMeshRenderer.material = _outlineMaterial;
        }
    }
    /// <summary>
    /// Puts back the stored body and attachment materials, which also clears any camouflage
    /// material on show.
    /// </summary>
    public void RemoveOutline()
    {
        _creatureRenderer.material = _defaultBaseShapeMaterial;

        for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
        {
            _attachmentMeshRenderers[i].material = _attachmentMaterials[i];
        }
    }

    /// <summary>
    /// Undoes a property by IDhash, subtracting the actualChangeAmount it recorded from the
    /// matching maximum. The undo therefore mirrors the apply even if other effects changed the
    /// stat meanwhile. An IDhash that is not listed does nothing, so the coroutine's own removal
    /// after an early sweep has no effect.
    /// </summary>
    public void RemoveSkillEffectProperty(SkillEffectProperty skillEffectProperty)
    {
        if (activeSkillEffectPropertiesIDs.Contains(skillEffectProperty.IDhash))
        {
            int index = activeSkillEffectPropertiesIDs.IndexOf(skillEffectProperty.IDhash);

            SkillEffectProperty _activeSkillEffectProperty = activeSkillEffectProperties[index];

            switch (_activeSkillEffectProperty.attribute)
            {
                case SkillEffectAttribute.Energy:

                    // Zeroing the duration ends a running damage-over-time loop on its next frame,
                    // because the coroutine holds this same object.
                    _activeSkillEffectProperty.duration = 0;

                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.AttackPower:

                    // Attack goes back by exactly what was added: 1.5 minus 0.2 gives 1.3.
                    _maximumAttackPower -= _activeSkillEffectProperty.actualChangeAmount;
                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.DefencePower:

                    _maximumDefencePower -= _activeSkillEffectProperty.actualChangeAmount;
                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.MovementSpeed:

                    _maximumSpeed -= _activeSkillEffectProperty.actualChangeAmount;
                    _navAgent.speed = _maximumSpeed;
                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.MovementAcceleration:

                    _maximumAcceleration -= _activeSkillEffectProperty.actualChangeAmount;
                    _navAgent.acceleration = _maximumAcceleration;
                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.CamouflagePercentage:

                    _maximumCamouflagePercentage -= _activeSkillEffectProperty.actualChangeAmount;
                    _creatureRenderer.material = _defaultBaseShapeMaterial;

                    for (int i = 0; i < _attachmentMeshRenderers.Count; i++)
                    {
                        _attachmentMeshRenderers[i].material = _attachmentMaterials[i];
                    }

                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.AgilityRate:

                    _maximumAgilityRate -= _activeSkillEffectProperty.actualChangeAmount;
                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.CooldownRate:

                    _maximumCooldownRate -= _activeSkillEffectProperty.actualChangeAmount;
                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.Silence:

                    _silencedThroughSkillEffect = false;
                    UnsilenceSkills();

                    RemoveToast(_activeSkillEffectProperty);
                    break;

                case SkillEffectAttribute.Custom:
                    break;

                case SkillEffectAttribute.Confused:

                    _silencedThroughSkillEffect = false;
                    UnsilenceSkills();

                    RemoveToast(_activeSkillEffectProperty);

                    break;

                default:
                    break;
            }

            // Both lists are trimmed at the same index, so the same IDhash can be applied again.
            activeSkillEffectProperties.Remove(_activeSkillEffectProperty);
            activeSkillEffectPropertiesIDs.Remove(activeSkillEffectPropertiesIDs[index]);
            creatureEffectsVisuals.RemoveVisualEffect(_activeSkillEffectProperty.creatureVisualEffect);

        }
    }

    /// <summary>
    /// Walks from the end because each removal shortens the list.
    /// </summary>
    public void RemoveAllActiveSkillEffectProperties()
    {
        for (int i = activeSkillEffectProperties.Count-1; i >= 0; i--)
        {
            RemoveSkillEffectProperty(activeSkillEffectProperties[i]);
        }
    }


    //Toast
    void AddToast(SkillEffectProperty skillEffectProperty)
    {
        // Properties with no change raise no toast.
        if(skillEffectProperty.actualChangeAmount != 0)
        {
            arenaController.guiController.ToastIn(isPlayerCreature, skillEffectProperty);
        }
    }

    /// <summary>
    /// Takes the toast down for this property on the side chosen by isPlayerCreature.
    /// </summary>
    void RemoveToast(SkillEffectProperty skillEffectProperty)
    {
        arenaController.guiController.ToastOut(isPlayerCreature, skillEffectProperty);
    }

    /// <summary>
    /// Marks the skill unusable. Within a round it first silences skills from slot 1 up and waits
    /// out skillDuration. It then counts the cooldown at deltaTime × plinth cooldownRate ×
    /// MaximumCooldownRate. Example: cooldown 6 with both rates 1.5 takes 6 / 2.25 ≈ 2.7 s.
    /// </summary>
    public virtual IEnumerator RunDownSkillCooldown(Skill skillRunDown, int skillId, bool betweenRounds)
    {
        skillRunDown.hasCooledDown = false;

        // betweenRounds skips both the silence and the duration wait and goes straight to the
        // cooldown.
        if (!betweenRounds)
        {
            SilenceSkills();
            float skillDurationTimer = skillRunDown.skillDuration;

            while (skillDurationTimer > 0)
            {
                skillDurationTimer -= Time.deltaTime;
                yield return null;
            }
        }

        float cooldownTimer = skillRunDown.cooldown;

        // Rates are read every frame, so a CooldownRate property that arrives mid-countdown speeds
        // or slows what is left.
        while (cooldownTimer > 0)
        {
            cooldownTimer -= Time.deltaTime * plinthEffects.cooldownRate * MaximumCooldownRate;

            yield return 0;
        }

        skillRunDown.hasCooledDown = true;

        yield return null;
    }

    /// <summary>
    /// Slot 0 is never silenced, so walking and plain dashes stay available.
    /// </summary>
    protected virtual void SilenceSkills()
    {
        for (int skillListCounter = 1; skillListCounter < creatureInfo.skills.Length; skillListCounter++)
        {
            creatureInfo.skills[skillListCounter].isSilenced = true;
        }
    }

    /// <summary>
    /// Silence is lifted only during a round and only while no Silence or Confused property holds
    /// it.
    /// </summary>
    protected virtual void UnsilenceSkills()
    {
        if (arenaController.matchController.matchState == MatchState.RoundInProgress && !_silencedThroughSkillEffect)
        {
            for (int skillListCounter = 1; skillListCounter < creatureInfo.skills.Length; skillListCounter++)
            {
                creatureInfo.skills[skillListCounter].isSilenced = false;
            }
        }
    }

    #region Skill Effect Spawn

    private void CheckSkillEffectTypeAndSpawn()
    {
    }

    #endregion

    #endregion

    #region Creature Vars

    /// <summary>
    /// Refills dashEnergyAmount at MaximumAgilityRate per second until it reaches dashBarMax.
    /// Example: agility 25 refills 0 to 100 in 4 s. exhaustedDash stays set until the bar is full,
    /// when the loop ends and clears it.
    /// </summary>
    protected virtual IEnumerator ProcessDashEnergy()
    {
        dashVelocity = 0;

        while (dashEnergyAmount < dashBarMax)
        {
            // An empty or overdrawn bar is clamped to 0 and marked exhausted, and the depleted
            // sound plays.
            if (dashEnergyAmount <= 0)
            {
                dashEnergyAmount = 0f;
                exhaustedDash = true;

                // The music, SFX and ambience channel volumes are set again from the saved options
                // before the depleted event is posted.
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = arenaController.cblManager.playerInfo.optionsData.musicVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.EventManager.Instance.PostEvent("DashDepleted", Fabric.EventAction.PlaySound, arenaController.cblManager.audioManager);
                Fabric.EventManager.Instance.PostEvent("DashDepleted", (Fabric.EventAction)8, arenaController.cblManager.audioManager);
            }
            else if (dashEnergyAmount >= dashBarMax)
            {
                dashEnergyAmount = dashBarMax;
                exhaustedDash = false;
            }

            // Adds after the checks, so a bar clamped to 0 this frame starts refilling on the same
            // frame.
            dashEnergyAmount += (MaximumAgilityRate * Time.deltaTime);

            yield return null;
        }

        // Reached once the bar is full: it is held at the maximum and dashing is allowed again.
        dashEnergyAmount = dashBarMax;
        exhaustedDash = false;
    }

    /// <summary>
    /// Four bands of the slider's maximum reuse the slider's own colour block: above 75 per cent
    /// normalColor, above 50 highlightedColor, above 25 pressedColor, otherwise disabledColor.
    /// Example: maximum 200 and value 120 give highlighted.
    /// </summary>
    void UpdateCreatureEnergyColour()
    {
        if (creatureEnergySlider.value > (creatureEnergySlider.maxValue / 100f) * 75f)
        {
            creatureEnergyFill.color = creatureEnergySlider.colors.normalColor;
        }
        else if (creatureEnergySlider.value > (creatureEnergySlider.maxValue / 100f) * 50f)
        {
            creatureEnergyFill.color = creatureEnergySlider.colors.highlightedColor;
        }
        else if (creatureEnergySlider.value > (creatureEnergySlider.maxValue / 100f) * 25f)
        {
            creatureEnergyFill.color = creatureEnergySlider.colors.pressedColor;
        }
        else
        {
            creatureEnergyFill.color = creatureEnergySlider.colors.disabledColor;
        }
    }
    #endregion
    //Behaviour Manual
    //-----------------------------------------
    #region Maintenance & Vars/Dir To & Vector/Speed 

    //Behaviour Maintenance
    #region Behaviour Maintenance

    protected Vector3 GetCreatureToCreatureVector()
    {
        // Not normalised: its length is the distance between the two creatures.
        var returnVal = opponentCreature.transform.position - _creatureTransform.transform.position;

        return returnVal;
    }

    /// <summary>
    /// True when the opponent lies within targetAngle degrees of the given direction.
    /// OnTriggerEnter uses 130, which accepts everything except roughly behind.
    /// </summary>
    protected bool CheckAngleBetweenCreaturesAndDirection(Vector3 directionToCompare, float targetAngle)
    {
        var opponentPosition = opponentCreature.transform.position - transform.position;

        float _angleBetweenCreaturesAndDirection = Vector3.Angle(directionToCompare, opponentPosition);

        if (_angleBetweenCreaturesAndDirection <= targetAngle)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Shared launch for dash, melee and projectile. It stops the agent and applies the profile's
    /// starting speed and acceleration. It sets _movementTarget distance units along
    /// _dashDirection, or toward the opponent for Auto skills or an auto-aim inside 10 degrees, and
    /// pulls it back to a navmesh edge if one is in the way. It then computes the facing,
    /// re-enables the agent with that destination and starts the optional tweens.
    /// </summary>
    protected void SetUpMovement(bool canAutoAim)
    {
        bool isGettingAutoAimedAt = false;

        _navAgent.Stop();
        _navAgent.ResetPath();
        _navAgent.enabled = false;
        _navAgent.acceleration = _currentCreatureMovement.startAcceleration;
        _navAgent.speed = _currentCreatureMovement.startSpeed;

        _currentMoveTarget = _moveTarget;

        // Distance comes from _currentCreatureMovement, so the effect profile copied in just
        // before decides how far the move goes.
        Ray _targetRay = new Ray(_creatureTransform.position, _dashDirection);

        _movementTarget = _targetRay.GetPoint(_currentCreatureMovement.distance);


        // Every caller shown passes false, so only Auto skills re-aim at the opponent.
        if (canAutoAim)
        {
            if (currentSkill.activationMethod != SkillActivationMethod.Auto)
            {
                //if opponent in cone, auto aim

                if (CheckAngleBetweenCreaturesAndDirection(_targetRay.direction, 10))
                {
                    isGettingAutoAimedAt = true;
                }
                else
                {
                    //point to go to is the end of the cone
                    _movementTarget = _targetRay.GetPoint(_currentCreatureMovement.distance);
                }
            }
        }

        // Auto aiming also overwrites _dashDirection with the normalised direction to the
        // opponent.
        if (currentSkill.activationMethod == SkillActivationMethod.Auto || isGettingAutoAimedAt)
        {
            _dashDirection = (opponentCreature._creatureTransform.position - _creatureTransform.position).normalized;
            _targetRay = new Ray(_creatureTransform.position, _dashDirection);
            _movementTarget = _targetRay.GetPoint(_currentCreatureMovement.distance);
        }

        NavMeshHit _pathHit;

        // If the navmesh raycast between the target and the creature meets an edge, the target
        // moves to that edge point.
        if (NavMesh.Raycast(_movementTarget, _creatureTransform.position, out _pathHit, NavMesh.AllAreas))
        {
            _movementTarget = _pathHit.position;
        }

        // Records both the facing and the angle still to turn, which RotateCreatureAttack and the
        // projectile wait loop use.
        _movementRotation = GetMovementRotation(_currentCreatureMovement, _movementTarget);

        _movementAngle = Quaternion.Angle(_creatureTransform.rotation, _movementRotation);

        // Scene-view line from creature to target for one second.
        Debug.DrawLine(_creatureTransform.transform.position, _movementTarget, Color.blue, 1);

        _navAgent.enabled = true;
        _navAgent.SetDestination(_movementTarget);

        // Speed and acceleration tweens run with LeanTween's default easing; only height uses the
        // profile's easing.
        if (_currentCreatureMovement.speedTween != LeanTweenType.notUsed)
        {
            _speedTweenID = LeanTween.value(this.gameObject, TweenSpeed, _currentCreatureMovement.startSpeed, _currentCreatureMovement.endSpeed, _currentCreatureMovement.tweenTime).id;
        }

        if (_currentCreatureMovement.accelerationTween != LeanTweenType.notUsed)
        {
            _accelerationTweenID = LeanTween.value(this.gameObject, TweenAcceleration, _currentCreatureMovement.startAcceleration, _currentCreatureMovement.endAcceleration, _currentCreatureMovement.tweenTime).id;
        }

        if (_currentCreatureMovement.heightTween != LeanTweenType.notUsed)
        {
            _heightTweenID = LeanTween.value(this.gameObject, TweenHeight, _navAgent.baseOffset, _currentCreatureMovement.height, _currentCreatureMovement.tweenTime).setRepeat(2).setLoopPingPong().setEase(_currentCreatureMovement.heightTween).id;
        }
    }

    /// <summary>
    /// LeanTween callback: writes each tweened value straight to the agent, as do the acceleration
    /// and height versions below.
    /// </summary>
    protected void TweenSpeed(float val)
    {
        _navAgent.speed = val;
    }

    protected void TweenAcceleration(float val)
    {
        _navAgent.acceleration = val;
    }

    protected void TweenHeight(float val)
    {
        _navAgent.baseOffset = val;
    }

    /// <summary>
    /// Faces toward the target, or away from it, when the profile asks; otherwise, or when the
    /// target is the current position, it returns new Quaternion().
    /// </summary>
    protected Quaternion GetMovementRotation(CreatureMovement creatureMovement, Vector3 finalMovementLocation)
    {
        Quaternion returnVal;
        returnVal = new Quaternion();

        if (creatureMovement.rotateTowardsOpponent || creatureMovement.rotateAwayFromOpponent)
        {
            if (finalMovementLocation != _creatureTransform.position)
            {
                if (creatureMovement.rotateTowardsOpponent)
                {
                    returnVal = Quaternion.LookRotation(finalMovementLocation - _creatureTransform.position);
                }
                else
                {
                    returnVal = Quaternion.LookRotation(_creatureTransform.position - finalMovementLocation);
                }
            }
        }

        return returnVal;
    }

    /// <summary>
    /// Turns toward the planned facing. Each frame's slerp fraction is deltaTime / distance × 10,
    /// about 0.083 at 2 units and 60 fps, so nearer opponents turn faster. It stops once the gap
    /// measured before the turn is 10 degrees or less.
    /// </summary>
    protected void RotateCreatureAttack(float distanceToTarget)
    {
        if (_movementAngle > 10f)
        {
            _movementAngle = Quaternion.Angle(_creatureTransform.rotation, _movementRotation);
            _creatureTransform.rotation = Quaternion.Slerp(_creatureTransform.rotation, _movementRotation, (Time.deltaTime / distanceToTarget) * 10f);
        }
    }

    /// <summary>
    /// Returns to Idle unless a round event has put the creature in Waiting or Resetting meanwhile.
    /// </summary>
    protected void CheckIfMoveTargetHasChanged()
    {
        if (creatureState != CreatureState.Waiting && creatureState != CreatureState.Resetting)
        {
            creatureState = CreatureState.Idle;
        }
    }
    #endregion

    //Condition Checks
    //Pulls together frequently used conditional statements
    #region Condition Checks

    protected bool CheckForDeath()
    {
        // Zero energy counts as dead.
        if (battleStats.energy <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets path costs for navmesh areas 4, 5 and 6. The player gets 1 on all three. For the
    /// opponent, each Magma, Electro or Ice skill lowers area 4, 5 or 6 by one, with a floor of 1.
    /// Idle runs this on every entry, so the lowering repeats: area 4 at cost 5 with two Magma
    /// skills goes to 3, then 1.
    /// </summary>
    protected void SetNavMeshLayersValues()
    {
        //Ice, Electrocution, Boiling Lava Climb Times

        int debuffIceLevel = 0;
        int debuffElectroLevel = 0;
        int debuffMagmaLevel = 0;

        if (isPlayerCreature)
        {
            _navAgent.SetAreaCost(4, 1);
            _navAgent.SetAreaCost(5, 1);
            _navAgent.SetAreaCost(6, 1);
        }
        else
        {
            // Slot 0 is counted too.
            foreach (Skill _skill in creatureInfo.skills)
            {
                if (_skill.skillType == SkillEffectType.Magma)
                {
                    debuffMagmaLevel++;
                }
                else if (_skill.skillType == SkillEffectType.Electro)
                {
                    debuffElectroLevel++;
                }
                else if (_skill.skillType == SkillEffectType.Ice)
                {
                    debuffIceLevel++;
                }
            }

            if (_navAgent.GetAreaCost(4) - debuffMagmaLevel > 1f)
            {
                _navAgent.SetAreaCost(4, _navAgent.GetAreaCost(4) - debuffMagmaLevel);
            }
            else
            {
                _navAgent.SetAreaCost(4, 1);
            }

            if (_navAgent.GetAreaCost(5) - debuffElectroLevel > 1f)
            {
                _navAgent.SetAreaCost(5, _navAgent.GetAreaCost(5) - debuffElectroLevel);
            }
            else
            {
                _navAgent.SetAreaCost(5, 1);
            }

            if (_navAgent.GetAreaCost(6) - debuffIceLevel > 1f)
            {
                _navAgent.SetAreaCost(6, _navAgent.GetAreaCost(6) - debuffIceLevel);
            }
            else
            {
                _navAgent.SetAreaCost(6, 1);
            }
        }
    }
    #endregion
    #endregion

    #region Creature Skill Sub-Behaviours/Handlers

    /// <summary>
    /// Only the radius changes; the collider's centre and enabled state stay as they are.
    /// </summary>
    protected void SetCreatureColliderSize(CreatureColliderSize creatureColliderSize)
    {
        switch (creatureColliderSize)
        {
            case CreatureColliderSize.Normal:
                creatureCollider.radius = 0.15f;
                break;
            case CreatureColliderSize.Melee:
                creatureCollider.radius = 0.2f;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forces exhaustion and silences skills from slot 1 up directly, without
    /// _silencedThroughSkillEffect. WingClipHelperEnd restarts the refill but does not unsilence.
    /// </summary>
    public virtual void WingClipHelperStart()
    {
        exhaustedDash = true;

        for (int i = 1; i < creatureInfo.skills.Length; i++)
        {
            creatureInfo.skills[i].isSilenced = true;
        }
    }

    /// <summary>
    /// With the bar set just under full, ProcessDashEnergy runs about one frame and then clears
    /// exhaustion.
    /// </summary>
    public void WingClipHelperEnd()
    {
        // Only when no refill is running; a refill already running clears exhaustion when it
        // fills.
        if (processDashEnergy != null && processDashEnergy.running != true)
        {
            dashEnergyAmount = dashBarMax - 0.01f;
            processDashEnergy = new Job(ProcessDashEnergy());
        }
    }

    /// <summary>
    /// Melee hits for melees without custom collision. It needs another Creature-tagged collider, a
    /// current melee skill and the opponent within 130 degrees of forward.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Creature"))
        {
            // Between actions currentSkill is null, so touches then apply nothing.
            if(currentSkill == null)
            {
                return;
            }

            // The hit ends the state through ApplySkillCollision and clears currentSkill, so later
            // triggers in the same melee return early.
            if(CheckAngleBetweenCreaturesAndDirection(_creatureTransform.forward, 130) 
                && currentSkill.medium == SkillMedium.Melee 
                && !currentSkill.castSkillEffect.GetComponent<SkillEffectMeleeCast>().customMeleeCollision)
            {
                ApplySkillCollision(currentSkill, SkillEffectCollisionType.HitOpponentCreature);
            }
        }
    }
    
    //Method for checking skill collisions when creatureState.Meleeing
    //Melee vs Projectile Method
    public void ApplySkillCollision(Skill incomingSkill, SkillEffectCollisionType skillEffectCollisionType)
    {
        // Applies this creature's own melee or dash to the opponent: it stops the agent and spawns
        // the hit effect facing the opponent. It stamps this creature's position on each property
        // and calls the opponent's ReceiveSkillEffect, then parents the effect to the opponent.
        // Other media do nothing.
        switch (incomingSkill.medium)
        {
            case SkillMedium.Melee:

                //cease all movement incoming or outgoing
                if (_navAgent.enabled)
                {
                    _navAgent.Stop();
                }

                if (_navAgent.enabled)
                {
                    _navAgent.ResetPath();
                }

                // The agent is switched off for the hit and back on before the state ends.
                _navAgent.enabled = false;

                //Instantiate the hit skill effect as an object relative from the caster Up, assigning it the triggering creature as its parent
                if (incomingSkill.deliveryMethod == SkillEffectDeliveryMethod.OnArrival)
                {
                    Vector3 _vectorBetweenCreatures = opponentCreature.transform.position - _creatureTransform.position;

                    GameObject _meleeSkillEffectHitObject = TrashMan.spawn(incomingSkill.hitSkillEffect, _creatureTransform.position, Quaternion.LookRotation(_vectorBetweenCreatures));
                    SkillEffectMeleeHit _meleeSkillEffectHit = _meleeSkillEffectHitObject.GetComponent<SkillEffectMeleeHit>();

                    // A hit prefab without SkillEffectMeleeHit spawns but applies nothing.
                    if (_meleeSkillEffectHit)
                    {
                        for (int i = 0; i < _meleeSkillEffectHit.targetCreatureProperties.Length; i++)
                        {
                            // ReceiveSkillEffect pushes away from skillEffectPosition, so the
                            // opponent is knocked straight away from this creature.
                            _meleeSkillEffectHit.targetCreatureProperties[i].skillEffectPosition = _creatureTransform.position;
                        }

                        // The opponent's movement profile comes from the hit effect, which sets
                        // its knockback distance and tweens.
                        opponentCreature.ReceiveSkillEffect(_meleeSkillEffectHit.targetCreatureProperties, _meleeSkillEffectHit.targetCreatureMovement);

                        _meleeSkillEffectHit.StartMeleeHitEffect(_meleeSkillEffectHitObject.transform.eulerAngles.y * Constants._degreesToRadians, opponentCreature);

                        // Parented to the opponent so the effect rides along with the knockback.
                        _meleeSkillEffectHitObject.transform.parent = opponentCreature.transform;

                        if (skillEffectCollisionType == SkillEffectCollisionType.HitOpponentCreature)
                        {
                            if (_meleeSkillEffectHit.skillCollisionOptions.hitOpponentCreature.useCustomEffect)
                            {
                                _meleeSkillEffectHit.skillCollisionOptions.hitOpponentCreature.skillEffectObject.SetActive(true);
                            }
                        }
                    }
                }

                //Spawn the effect at the current collision event
                else
                {
                    CheckSkillEffectTypeAndSpawn();
                }

                //Enable Movement And End State
                _navAgent.enabled = true;

                // Melee ends through EndState, which also cancels the charge tweens.
                EndState();

                break;
            //End Case Melee For ApplySkillCollision
            case SkillMedium.Dash:

                //cease all movement incoming or outgoing
                _navAgent.Stop();
                _navAgent.ResetPath();
                _navAgent.enabled = false;

                //Instantiate the hit skill effect as an object relative from the caster Up, assigning it the triggering creature as its parent
                if (incomingSkill.deliveryMethod == SkillEffectDeliveryMethod.OnArrival)
                {
                    Vector3 _vectorBetweenCreatures = opponentCreature.transform.position - _creatureTransform.position;

                    GameObject _dashSkillEffectHitObject = TrashMan.spawn(incomingSkill.hitSkillEffect, _creatureTransform.position, Quaternion.LookRotation(_vectorBetweenCreatures));
                    SkillEffectDashHit _dashSkillEffectHit = _dashSkillEffectHitObject.GetComponent<SkillEffectDashHit>();

                    for (int i = 0; i < _dashSkillEffectHit.targetCreatureProperties.Length; i++)
                    {
                        _dashSkillEffectHit.targetCreatureProperties[i].skillEffectPosition = _creatureTransform.position;
                    }

                    opponentCreature.ReceiveSkillEffect(_dashSkillEffectHit.targetCreatureProperties, _dashSkillEffectHit.targetCreatureMovement);

                    _dashSkillEffectHit.StartDashHitEffect(_dashSkillEffectHitObject.transform.eulerAngles.y * Constants._degreesToRadians, opponentCreature.transform);

                    _dashSkillEffectHitObject.transform.parent = opponentCreature.transform;
                }

                //Spawn the effect at the current collision event
                else
                {
                    CheckSkillEffectTypeAndSpawn();
                }

                //Deactivate the current skill and go back to movement
                _navAgent.enabled = true;

                // Dash runs EndState's steps without the tween cancel, and resets agent limits
                // last.
                DeselectCurrentSkill();
                MakeCurrentSkillNull();
                CheckIfMoveTargetHasChanged();
                ResetCreatureNavAgentStats();

                break;
            //End Case Dash For ApplySkillCollision
            default:
                break;
            //End default Case For ApplySkillCollision
        }
    }
    #endregion
    
    #region Attached Matchcontroller Events
    /// <summary>
    /// Round start: fills the dash bar, enters Idle and readies skills from slot 1 up, lighting the
    /// player's buttons, then replaces the refill Job. CanTransitionState refuses Idle from Dead or
    /// Celebrating, so the reset event has to come first.
    /// </summary>
    void MatchController_onStartRound()
    {
        dashEnergyAmount = dashBarMax;

        _navAgent.enabled = true;

        // The agent is enabled first so Idle's stop and reset calls act on an active agent.
        creatureState = CreatureState.Idle;

        //reset skills
        for (int skillCounter = 1; skillCounter < creatureInfo.skills.Length; skillCounter++)
        {
            creatureInfo.skills[skillCounter].hasCooledDown = true;

            if(isPlayerCreature)
            {
                arenaController.guiController.SetSkillButtonReady(skillCounter);
            }
        }

        // Replacing the refill Job ends the placeholder made in Start.
        processDashEnergy.kill();
        processDashEnergy = new Job(ProcessDashEnergy());
    }

    /// <summary>
    /// Round end: kills the cooldown Jobs for slots 1 and up and marks those skills ready. It
    /// silences skills, stops the refill, undoes every property and its visuals, and queues a
    /// celebration for the creature with more energy; a tie celebrates neither.
    /// </summary>
    void MatchController_onRoundEnd()
    {
        for (int skillCounter = 1; skillCounter < creatureInfo.skills.Length; skillCounter++)
        {
            //if skill is active, ready or on cooldown
            if (runDownCooldown[skillCounter] != null)
            {
                runDownCooldown[skillCounter].kill();
            }

            creatureInfo.skills[skillCounter].hasCooledDown = true;            //Make skills ready for next time
        }

        // Silence holds until the next round: UnsilenceSkills only lifts it while a round is in
        // progress.
        SilenceSkills();

        if (processDashEnergy != null)
        {
            processDashEnergy.kill();
        }

        // Undoes stat, camouflage and silence changes before the next round.
        RemoveAllActiveSkillEffectProperties();

        //Reset Effect Cues
        creatureEffectsVisuals.StopAllEffects();

        // Both creatures run this handler, so each compares itself with the other; only the
        // strictly higher one celebrates.
        if (battleStats.energy > opponentCreature.battleStats.energy)
        {
            waitingToCelebrate = new Job(WaitingToCelebrate());
        }
    }

    /// <summary>
    /// Warps to spawn and enters Resetting, which ends in Waiting.
    /// </summary>
    void MatchController_onResetForNextRound()
    {
        ResetCreatureForNextRound();
    }

    /// <summary>
    /// Asks for Moving to the current spot, which arrives at once and drops to Idle, when
    /// CanTransitionState allows Moving.
    /// </summary>
    void MatchController_onPostMatch()
    {
        moveTarget = _creatureTransform.position;
    }
    #endregion

    /// <summary>
    /// Removes the four handlers added in OnEnable.
    /// </summary>
    private void OnDisable()
    {
        MatchController.onStartRound -= MatchController_onStartRound;
        MatchController.onEndRound -= MatchController_onRoundEnd;
        MatchController.onResetForNextRound -= MatchController_onResetForNextRound;
        MatchController.onPostMatch -= MatchController_onPostMatch;
    }

    /// <summary>
    /// Draws _moveTarget always, and _gizmoTarget only when it is not exactly zero.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(_moveTarget, 0.05f);

        // A zero vector stands for no marker set, so a real point at the origin is not drawn.
        if (_gizmoTarget != Vector3.zero)
        {
            Gizmos.DrawCube(_gizmoTarget, (new Vector3(0.1f, 0.11f, 0.11f)));
        }
    }
}
