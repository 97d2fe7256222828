/*
 * Runs the player-controlled creature in an arena battle, adding GUI feedback and touch input on
 * top of the shared Creature state machine. Start takes the skill buttons, the two mirrored dash
 * sliders and the movement icon from the arena's GUI controller. CheckSkillCanBeUsed handles a
 * button tap by selecting or cancelling a skill, then starts a camera preset, a projectile guide
 * or a countdown job. PrepareSkill then fires skills that need no aiming by changing
 * creatureState. State coroutines such as Projectiling and AreaOfEffecting spawn pooled effects,
 * start the cooldown job and release silenced buttons, while cooldown and dash coroutines update
 * the GUI each frame. The countdown and guide jobs are kept in fields so any later state change or
 * selection can kill them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerCreature : Creature
{
    //The Dash Bar on the GUI
    Slider _dashBarRightSlider;
    /// <summary>
    /// Fill image of the right slider, recoloured from the slider's own colour block: normal,
    /// highlighted in the danger zone, pressed when exhausted.
    /// </summary>
    Image _dashBarRightFill;
    Slider _dashBarLeftSlider;
    Image _dashBarLeftFill;
    //The actual game object that we can disable
    GameObject _dashLeftGameObject;
    GameObject _dashRightGameObject;

    //Displays the saved destination for the player creature
    PlayerMovementIcon _playerMovementIcon;

    //The UI component that listens for player input
    protected CreatureBattleInput _creatureBattleInput;

    /// <summary>
    /// Scene object aimed at the opponent while a projectile skill is selected; it is toggled with
    /// SetActive, never destroyed.
    /// </summary>
    public GameObject creatureProjectileGuide;
    /// <summary>
    /// Job running EnableCreatureProjectileGuide, kept so DisableCreatureProjectileGuide can kill
    /// its endless loop.
    /// </summary>
    Job _creatureProjectileGuide;

    //The job that controls the transition into GUI countdown GUI mode
    Job _skillCountdown;

    /// <summary>
    /// The getter defers to the base. The setter snaps the point to the nav mesh at height 1 within
    /// a radius of 1. If no nav mesh point is that close, the assignment is ignored and the
    /// previous target and state stay. Otherwise the creature switches to Moving and the marker is
    /// shown at the snapped point.
    /// </summary>
    public override Vector3 moveTarget
    {
        get
        {
            return base.moveTarget;
        }
        set
        {
            NavMeshHit hit;
            // An area mask of -1 means every nav mesh area is accepted.
            if (!NavMesh.SamplePosition(new Vector3(value.x, 1f, value.z), out hit, 1f, -1))
                return;
            _moveTarget = hit.position;
            creatureState = CreatureState.Moving;
            ShowMovementIndicator(_moveTarget);
        }
    }

    /// <summary>
    /// Enables the battle input on this GameObject and flags the creature as player-controlled,
    /// which the effect-spawning states check before registering effects with the opponent.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _creatureBattleInput = GetComponent<CreatureBattleInput>();
        _creatureBattleInput.enabled = true;

        isPlayerCreature = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void Start()
    {
        base.Start();
        opponentCreature = arenaController.currentOpponentCreature;
        // Sends skills 1 to 4 to the GUI and skips slot 0. Elsewhere in this class a selected ID
        // of 0 means no skill is selected, and the button loops also start at 1.
        for (int i = 1; i < 5; i++)
        {
            arenaController.guiController.ReceiveSkillGUIinfo(creatureInfo.skills[i], i);
        }
        
        // Caches the sliders, their fill images and their game objects, and starts both bars full.
        // ProcessDashEnergy, ResetCreatureForNextRound and WingClipHelperStart use these caches,
        // so they need Start to have run first.
        _dashBarRightSlider = arenaController.guiController.playerDashBarRightSlider;
        _dashBarLeftSlider = arenaController.guiController.playerDashBarLeftSlider;
        _dashBarRightSlider.maxValue = dashBarMax;
        _dashBarLeftSlider.maxValue = dashBarMax;
        _dashBarRightSlider.value = dashBarMax;
        _dashBarLeftSlider.value = dashBarMax;
        _dashBarRightFill = _dashBarRightSlider.fillRect.GetComponent<Image>();
        _dashBarLeftFill = _dashBarLeftSlider.fillRect.GetComponent<Image>();
        _dashLeftGameObject = _dashBarLeftSlider.gameObject;
        _dashRightGameObject = _dashBarRightSlider.gameObject;
        _playerMovementIcon = arenaController.guiController.playerMovementIndicator;
    }

    protected override IEnumerator Idle()
    {
        // Hides the destination marker whenever the creature goes idle, then returns the base
        // routine for the caller to run.
        HideMovementIndicator();
        return base.Idle();
    }

    /// <summary>
    /// Fires the current projectile skill in this order: voice, hide guide, reset camera, start the
    /// cooldown, silence skills, spawn the cast effect, turn toward the opponent for a limited
    /// time, spawn the hit effect and aim it, then unsilence and end the state.
    /// </summary>
    protected override IEnumerator Projectiling()
    {
        arenaController.cblManager.audioController.CreatureGrr(Fabric.EventAction.PlaySound, creatureInfo.features.voicePitch);

        DisableCreatureProjectileGuide();

        arenaController.battleCamera.SwitchToGameplayPreset(0f);

        // Lifts or lowers the target to the opponent's height, so aim directions stay level with
        // it.
        _projectileTarget = new Vector3(_projectileTarget.x, opponentCreature.transform.position.y, _projectileTarget.z);

        Vector3 _finalProjectileLocation = _projectileTarget;
        float _projectileTimer = 0f;

        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false), true);
        SilenceSkills();

        GameObject _projectileSkillEffectCast = TrashMan.spawn(currentSkill.castSkillEffect, _creatureTransform.position, _creatureTransform.localRotation);
        SkillEffectProjectileCast _projectileSkillEffectCastInfo = _projectileSkillEffectCast.GetComponent<SkillEffectProjectileCast>();
        _projectileSkillEffectCastInfo.castingCreatureMovement.SetCreatureMovement(_currentCreatureMovement);
        
        SetUpMovement(false);

        Vector3 _rotationTarget = _projectileTarget - _creatureTransform.position;
        _projectileSkillEffectCast.transform.rotation = Quaternion.LookRotation(_rotationTarget);

        _projectileSkillEffectCastInfo.StartProjectileCastEffect(_projectileSkillEffectCastInfo.transform.eulerAngles.y * Mathf.Deg2Rad, _creatureTransform);

        // Picks the destination by activation method. Auto aims at the opponent's current
        // position. Directional takes a point 100 units along _dashDirection. Pinpoint keeps the
        // tapped point. The last two are set to the opponent's height. Any other method keeps the
        // flattened target set above.
        switch (currentSkill.activationMethod)
        {
            case SkillActivationMethod.Auto:
                _finalProjectileLocation = opponentCreature.transform.position;
                break;
            case SkillActivationMethod.Directional:
                Ray _directRay = new Ray(_creatureTransform.position, _dashDirection);
                _finalProjectileLocation = _directRay.GetPoint(100f);
                _finalProjectileLocation.y = opponentCreature.transform.position.y;
                break;
            case SkillActivationMethod.Pinpoint:
                _finalProjectileLocation = _projectileTarget;
                _finalProjectileLocation.y = opponentCreature.transform.position.y;
                break;
        }

        float _distanceToOtherCreature = Vector3.Distance(_creatureTransform.position, opponentCreature.transform.position);
        RotateCreatureAttack(_distanceToOtherCreature);

        // Keeps turning while the remaining angle is over 10 degrees, but stops after 0.3 seconds
        // of frame time. The shot goes out even if the turn is not finished.
        while(_movementAngle > 10f && _projectileTimer < 0.3f)
        {
            _projectileTimer += Time.deltaTime;
            RotateCreatureAttack(_distanceToOtherCreature);
            yield return null;
        }

        Ray _projectileSpawnRay = new Ray(_creatureTransform.position, GetCreatureToCreatureVector());

        // The hit effect spawns 0.2 units from the creature, toward the opponent.
        GameObject projectileSkillEffectHit = TrashMan.spawn(currentSkill.hitSkillEffect, _projectileSpawnRay.GetPoint(0.2f), _creatureTransform.localRotation);
        SkillEffectProjectileHit projectileSkillEffectHitInfo = projectileSkillEffectHit.GetComponent<SkillEffectProjectileHit>();

        // Adds the projectile to the opponent's list of incoming skills.
        if (isPlayerCreature)
            arenaController.currentOpponentCreature.opponentSkills.Add(projectileSkillEffectHitInfo);

        // Leads a moving opponent along its facing by distance times the opponent's speed divided
        // by the projectile speed. Example: 8 units apart, opponent speed 3, projectile speed 12
        // gives a point 2 units ahead of the opponent.
        if (projectileSkillEffectHitInfo.autoLead && currentSkill.activationMethod == SkillActivationMethod.Auto)
        {
            float _creatureToCreatureDist = Vector3.Distance(_creatureTransform.position, opponentCreature.transform.position);
            Ray _creatureRay = new Ray(opponentCreature.transform.position, opponentCreature.transform.forward);
            _finalProjectileLocation = _creatureRay.GetPoint(_creatureToCreatureDist * opponentCreature._navAgent.velocity.magnitude / projectileSkillEffectHitInfo.speed);
        }

        // Non-sticking projectiles are aimed 100 units along the direction to the destination, so
        // they fly on past it. _dashDirection is overwritten with that direction.
        if (!projectileSkillEffectHitInfo.stickOnArrival)
        {
            _dashDirection = (_finalProjectileLocation - _creatureTransform.position).normalized;
            Ray _targetRay = new Ray(_creatureTransform.position, _dashDirection);
            _finalProjectileLocation = _targetRay.GetPoint(100f);
        }

        projectileSkillEffectHit.transform.rotation = Quaternion.LookRotation(_finalProjectileLocation - projectileSkillEffectHit.transform.position);
        
        projectileSkillEffectHitInfo.PrepareProjectile(_finalProjectileLocation, opponentCreature);

        projectileSkillEffectHit = null;
        projectileSkillEffectHitInfo = null;

        UnsilenceSkills();
        EndState();
    }

    /// <summary>
    /// Places the current AoE skill. It kills any running countdown, starts the cooldown and snaps
    /// the target to the nav mesh within 10 units, keeping the raw target if no point is found. It
    /// then spawns the effect there with the prefab's rotation, registers it with the opponent,
    /// disables the nav agent, unsilences and ends the state.
    /// </summary>
    protected override IEnumerator AreaOfEffecting()
    {
        if (_skillCountdown != null)
            _skillCountdown.kill();

        arenaController.battleCamera.SwitchToGameplayPreset(0.6f);

        runDownCooldown[_currentSkillID] = new Job(RunDownSkillCooldown(creatureInfo.skills[_currentSkillID], _currentSkillID, false), true);
        _currentMoveTarget = _moveTarget;

        NavMeshHit hit;
        if(NavMesh.SamplePosition(_aoEtarget, out hit, 10f, -1))
        {
            _aoEtarget = hit.position;
        }

        GameObject _aoeSkillEffect = TrashMan.spawn(creatureInfo.skills[_currentSkillID].hitSkillEffect, _aoEtarget, creatureInfo.skills[_currentSkillID].hitSkillEffect.transform.rotation);
        SkillEffectAoe _aoeProperties = _aoeSkillEffect.GetComponent<SkillEffectAoe>();

        if (_aoeProperties.randomiseYrotation)
        {
            // The integer overload of Random.Range excludes the upper bound, giving 0 to 359
            // degrees.
            int yRotation = UnityEngine.Random.Range(0, 360);
            _aoeSkillEffect.transform.eulerAngles = new Vector3(_aoeSkillEffect.transform.rotation.x, yRotation, _aoeSkillEffect.transform.rotation.z);
        }

        if (isPlayerCreature)
            arenaController.currentOpponentCreature.opponentSkills.Add(_aoeProperties);

        _aoeProperties.PrepareAoe();

        _navAgent.enabled = false;

        UnsilenceSkills();
        EndState();
        yield return null;
    }

    protected override IEnumerator Evading()
    {
        // Starting an evade ends any pending countdown; the camera preset is switched with 0.6
        // here, where most other states pass 0.
        if (_skillCountdown != null)
            _skillCountdown.kill();

        arenaController.battleCamera.SwitchToGameplayPreset(0.6f);
        return base.Evading();
    }

    protected override IEnumerator Walling()
    {
        // A running countdown is killed before the base wall routine starts.
        if (_skillCountdown != null)
            _skillCountdown.kill();

        arenaController.battleCamera.SwitchToGameplayPreset(0f);
        return base.Walling();
    }

    /// <summary>
    /// A knockback cancels any pending player choice. It hides the guide and resets the camera. It
    /// also deselects every button from index 1 that is Selected or in CountdownMode, the same
    /// cleanup StartSkillCountdown does when time runs out.
    /// </summary>
    protected override IEnumerator GettingKnockedBack()
    {              
        arenaController.cblManager.audioController.CreatureOuch(Fabric.EventAction.PlaySound, 1f);
        DisableCreatureProjectileGuide();

        arenaController.battleCamera.SwitchToGameplayPreset(0f);

        _selectAOEafterDash = false; //To stop an infinite loop where the player gets stuck waiting for aoe input in a freeze button
        for (int i = 1; i < arenaController.guiController.playerSkillButtons.Length; i++)
        {
            if (arenaController.guiController.playerSkillButtons[i].skillButtonState == SkillButtonState.Selected
                || arenaController.guiController.playerSkillButtons[i].skillButtonState == SkillButtonState.CountdownMode)
            {
                arenaController.guiController.playerSkillButtons[i].Deselected();
            }
        }

        return base.GettingKnockedBack();
    }

    /// <summary>
    /// The destination marker is hidden once the round ends.
    /// </summary>
    protected override void CreatureRoundFinished()
    {
        base.CreatureRoundFinished();
        HideMovementIndicator();
    }

    /// <summary>
    /// Restores the player GUI for a fresh round. Both dash bars are refilled and set to their
    /// normal colour, the guide and marker are hidden, and the camera snaps into place.
    /// </summary>
    public override void ResetCreatureForNextRound()
    {
        base.ResetCreatureForNextRound();

        _dashBarRightSlider.value = dashBarMax;
        _dashBarLeftSlider.value = dashBarMax;
        _dashBarRightFill.color = _dashBarRightSlider.colors.normalColor;
        _dashBarLeftFill.color = _dashBarLeftSlider.colors.normalColor;

        DisableCreatureProjectileGuide();
        HideMovementIndicator();

        arenaController.battleCamera.JumpToCorrectPosition();
    }

    public override void ReceiveSkillEffect(SkillEffectProperty[] skillEffectProperties, CreatureMovement skillEffectMovement)
    {
        // Any incoming skill effect hides the destination marker before the base applies the
        // effect.
        HideMovementIndicator();
        base.ReceiveSkillEffect(skillEffectProperties, skillEffectMovement);
    }

    /// <summary>
    /// Marks the skill unavailable and shows its button cooling down. Unless called between rounds,
    /// it silences skills and waits out skillDuration first. The cooldown then drops by frame time
    /// times plinthEffects.cooldownRate times MaximumCooldownRate. Example: cooldown 4 and rates 1
    /// and 1.5 drop 6 per second, so the fill reaches 1 in about 0.67 s. At the end the skill is
    /// flagged ready, and its button is silenced again if the skill is still silenced.
    /// </summary>
    public override IEnumerator RunDownSkillCooldown(Skill skillRunDown, int skillId, bool betweenRounds)
    {
        skillRunDown.hasCooledDown = false;

        arenaController.guiController.SetSkillButtonCoolingDown(skillId);
        arenaController.guiController.playerSkillButtons[skillId].skillButtonImage.fillAmount = 0.001f;

        if (!betweenRounds)
        {
            SilenceSkills();
            float skillDurationTimer = skillRunDown.skillDuration;
            while (skillDurationTimer > 0f)
            {
                skillDurationTimer -= Time.deltaTime;
                yield return null;
            }
        }

        float cooldownTimer = skillRunDown.cooldown;
        while (cooldownTimer > 0f)
        {
            cooldownTimer -= Time.deltaTime * plinthEffects.cooldownRate * MaximumCooldownRate;
            // The fill rises from 0 to 1 as the timer falls. The last step can take the timer
            // below zero and the ratio above 1, which Image.fillAmount clamps.
            arenaController.guiController.playerSkillButtons[skillId].skillButtonImage.fillAmount = 1f - cooldownTimer / creatureInfo.skills[skillId].cooldown;
            yield return 0;
        }

        skillRunDown.hasCooledDown = true;

        arenaController.guiController.SetSkillButtonReady(skillId);

        if (creatureInfo.skills[skillId].isSilenced)
        {
            arenaController.guiController.playerSkillButtons[skillId].Silence();
        }

        yield return null;
    }

    /// <summary>
    /// Refills dash energy at MaximumAgilityRate times 10 per second while it is below dashBarMax,
    /// so a rate of 2 refills 20 per second. Both bars are shown during the refill and hidden when
    /// full. Nothing runs if energy already starts at the maximum.
    /// </summary>
    protected override IEnumerator ProcessDashEnergy()
    {
        dashVelocity = 0f;
        while (dashEnergyAmount < dashBarMax)
        {
            _dashLeftGameObject.SetActive(true);
            _dashRightGameObject.SetActive(true);

            dashEnergyAmount += MaximumAgilityRate * 10f * Time.deltaTime;

            // While exhausted, the danger-zone colouring is skipped, so the pressed colour stays
            // until the bar is full.
            if (!exhaustedDash)
            {
                if (dashEnergyAmount < dashBarDangerZone)
                {
                    _dashBarRightFill.color = _dashBarRightSlider.colors.highlightedColor;
                    _dashBarLeftFill.color = _dashBarLeftSlider.colors.highlightedColor;
                }
                else
                {
                    _dashBarRightFill.color = _dashBarRightSlider.colors.normalColor;
                    _dashBarLeftFill.color = _dashBarLeftSlider.colors.normalColor;
                }
            }

            // Energy still at or below 0.1 after this frame's step is clamped to 0.1 and marked
            // exhausted. That state clears only in the branch below, when energy reaches the
            // maximum.
            if (dashEnergyAmount <= 0.1)
            {
                dashEnergyAmount = 0.1f;
                exhaustedDash = true;
                _dashBarRightFill.color = _dashBarRightSlider.colors.pressedColor;
                _dashBarLeftFill.color = _dashBarLeftSlider.colors.pressedColor;
            }
            else if (dashEnergyAmount >= dashBarMax)
            {
                dashEnergyAmount = dashBarMax;
                exhaustedDash = false;

                _dashBarRightFill.color = _dashBarRightSlider.colors.normalColor;
                _dashBarLeftFill.color = _dashBarLeftSlider.colors.normalColor;

                _dashLeftGameObject.SetActive(false);
                _dashRightGameObject.SetActive(false);
            }

            _dashBarRightSlider.value = dashEnergyAmount;
            _dashBarLeftSlider.value = dashEnergyAmount;

            yield return null;
        }
    }

    /// <summary>
    /// Handles a tap on skill button skillNumber. Input is reset to noInput first, and nothing else
    /// happens unless the skill has cooled down and is not silenced. Tapping a different skill
    /// replaces the old selection. Tapping the selected skill again cancels it. In both cases
    /// PrepareSkill then runs on the resulting selection.
    /// </summary>
    public override void CheckSkillCanBeUsed(int skillNumber)
    {
        _creatureBattleInput.creatureInputState = CreatureBattleInput.CreatureInputState.noInput;

        if (creatureInfo.skills[skillNumber].hasCooledDown && !creatureInfo.skills[skillNumber].isSilenced)
        {
            if (_selectedSkillID != skillNumber)
            {
                // An ID of 0 means nothing is selected, so there is no old button to deselect.
                if (_selectedSkillID != 0)
                {
                    // A replaced skill that was counting down loses its countdown job, and the
                    // camera returns to gameplay.
                    if (arenaController.guiController.playerSkillButtons[_selectedSkillID].skillButtonState == SkillButtonState.CountdownMode)
                    {
                        if (_skillCountdown != null)
                            _skillCountdown.kill();

                        arenaController.battleCamera.SwitchToGameplayPreset(0f);
                    }

                    arenaController.guiController.playerSkillButtons[_selectedSkillID].Deselected();
                }

                arenaController.guiController.playerSkillButtons[skillNumber].Selected();
                _selectedSkillID = skillNumber;
                _selectedSkill = creatureInfo.skills[_selectedSkillID];

                // Projectiles get the aiming guide. Evade, wall and AoE get a camera preset plus a
                // countdown that later ends the state. Shield only changes the camera, and other
                // media start nothing here.
                switch(_selectedSkill.medium)
                {
                    case SkillMedium.Projectile:
                        _creatureProjectileGuide = new Job(EnableCreatureProjectileGuide(), true);
                    break;
                    case SkillMedium.Evade:
                        arenaController.battleCamera.ReceiveTargetCameraPreset(arenaController.battleCamera.evadePreset);
                        _skillCountdown = new Job(StartSkillCountdown(), true);
                    break;
                    case SkillMedium.Wall:
                        arenaController.battleCamera.ReceiveTargetCameraPreset(arenaController.battleCamera.wallPreset);
                        _skillCountdown = new Job(StartSkillCountdown(), true);
                    break;
                    case SkillMedium.AreaOfEffect:
                        arenaController.battleCamera.ReceiveTargetCameraPreset(arenaController.battleCamera.aoePreset);
                        _skillCountdown = new Job(StartSkillCountdown(), true);
                    break;
                    case SkillMedium.Shield:
                        arenaController.battleCamera.ReceiveTargetCameraPreset(arenaController.battleCamera.shieldPreset);
                    break;
                }

                // Hides any guide left over from a previous projectile selection.
                if (_selectedSkill.medium != SkillMedium.Projectile)
                {
                    DisableCreatureProjectileGuide();
                }
            }
            else
            {
                // A tap on the skill that is counting down puts its button back to ready before
                // the countdown job is killed.
                if (arenaController.guiController.playerSkillButtons[_selectedSkillID].skillButtonState == SkillButtonState.CountdownMode)
                {
                    arenaController.guiController.playerSkillButtons[_selectedSkillID].SetReady();
                    
                    if (_skillCountdown != null)
                        _skillCountdown.kill();
                }
                
                arenaController.guiController.playerSkillButtons[skillNumber].Deselected();
                DeselectCurrentSkill();

                arenaController.battleCamera.SwitchToGameplayPreset(0f);
                DisableCreatureProjectileGuide();

                // Cancelling a skill while charging a super puts the creature back to Idle.
                if (_creatureState == CreatureState.ChargingSuper)
                {
                    creatureState = CreatureState.Idle;
                }
            }

            // Read again after either branch so PrepareSkill sees the skill at whatever
            // _selectedSkillID now holds.
            _selectedSkill = creatureInfo.skills[_selectedSkillID];
            
            PrepareSkill();
        }
    }

    /// <summary>
    /// Gives the player skillCountdownTime seconds to aim and drains the button fill from 1 to 0.
    /// The ID is captured first so the fill always targets the button that started the countdown.
    /// When time runs out the state ends. For walls, dragging is ended first, and the state ends
    /// only if no line markers were placed.
    /// </summary>
    IEnumerator StartSkillCountdown()
    {
        arenaController.guiController.playerSkillButtons[_selectedSkillID].SetToCountdownMode();
        int skillID = _selectedSkillID;

        float skillCountdown = _selectedSkill.skillCountdownTime;
        while (skillCountdown > 0f)
        {
            skillCountdown -= Time.deltaTime;
            arenaController.guiController.playerSkillButtons[skillID].skillButtonImage.fillAmount = skillCountdown / _selectedSkill.skillCountdownTime;
            yield return null;
        }

        if (_selectedSkill.medium == SkillMedium.Wall)
        {
            _creatureBattleInput.EndWallDragging();
            if (_creatureBattleInput.LineMarkerObjects.Count == 0)
                EndState();
        }
        else
        {
            EndState();
        }
        
        arenaController.battleCamera.SwitchToGameplayPreset(0f);
        _selectAOEafterDash = false; //To stop an infinite loop where the player gets stuck waiting for aoe input in a freeze button

        // Deselects every button still Selected or counting down, so none is left waiting for
        // input.
        for (int i = 1; i < arenaController.guiController.playerSkillButtons.Length; i++)
        {
            if (arenaController.guiController.playerSkillButtons[i].skillButtonState == SkillButtonState.Selected
                || arenaController.guiController.playerSkillButtons[i].skillButtonState == SkillButtonState.CountdownMode)
            {
                arenaController.guiController.playerSkillButtons[i].Deselected();
            }
        }
    }

    /// <summary>
    /// Shows the guide aimed at the opponent and turns it again every frame. The loop never exits
    /// on its own; only killing the job stops it.
    /// </summary>
    IEnumerator EnableCreatureProjectileGuide()
    {
        creatureProjectileGuide.transform.rotation = Quaternion.LookRotation(GetCreatureToCreatureVector());
        creatureProjectileGuide.SetActive(true);

        while(true)
        {
            creatureProjectileGuide.transform.rotation = Quaternion.LookRotation(GetCreatureToCreatureVector());
            yield return null;
        }
    }

    /// <summary>
    /// Hides the guide and, if a guide job was ever created, kills it to stop the per-frame aiming.
    /// </summary>
    void DisableCreatureProjectileGuide()
    {
        creatureProjectileGuide.SetActive(false);
        if (_creatureProjectileGuide != null)
            _creatureProjectileGuide.kill();
    }

    /// <summary>
    /// Fires skills that need no aiming input. For most media an Auto skill becomes the current
    /// skill and sets the matching state. Auto super moves for melee and projectile go to
    /// ChargingSuper instead. Other activation methods wait for input, apart from Freeform walls,
    /// which configure point dragging. Dash and Evade do nothing here.
    /// </summary>
    protected override void PrepareSkill()
    {
        switch(_selectedSkill.medium)
        {
            case SkillMedium.Dash:
            break;
            case SkillMedium.Melee:
                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    if (_selectedSkill.isSuperMove)
                    {
                        creatureState = CreatureState.ChargingSuper;
                    }
                    else
                    {
                        MakeSelectedSkillTheCurrentSkill();
                        arenaController.battleCamera.ReceiveTargetCameraPreset(arenaController.battleCamera.meleePreset);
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
            break;
            case SkillMedium.Wall:
                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();

                    // An Auto wall is placed with LerpPercent at 0.5 between the two creature
                    // positions and turned to face the opponent. Its points come from the first
                    // preset of the skill's AutoWall.
                    Vector3 _wallRotation = opponentCreature.transform.position - _creatureTransform.position;
                    currentSkill.transform.position = LerpPercent.GetLerpPercent(_creatureTransform.position, opponentCreature.transform.position, 0.5f);
                    currentSkill.transform.rotation = Quaternion.LookRotation(_wallRotation);
                    
                    AutoWall _autoWall = _selectedSkill.GetComponent<AutoWall>();
                    for (int i = 0; i < _autoWall.wallPresets[0].wallPoints.Length; i++)
                    {
                        _creatureWall.Add(_autoWall.wallPresets[0].wallPoints[i]);
                    }
                    
                    creatureState = CreatureState.Walling;
                }
                if (_selectedSkill.activationMethod == SkillActivationMethod.Freeform)
                {
                    // Copies the wall effect's spawn time, object count, gap and spacing to the
                    // input. The number of dragged markers is capped at the number of wall
                    // objects, so each point can map to a wall piece.
                    SkillEffectWall _skillEffectWall = _selectedSkill.hitSkillEffect.GetComponent<SkillEffectWall>();
                    _skillEffectWall.wallType = _selectedSkill.skillType;
                    _creatureBattleInput.lineMarkersResetTime = _skillEffectWall.initialSpawnTime;
                    _creatureBattleInput.maxLineMarkers = _skillEffectWall.skillEffectWallObjects.Length;
                    _creatureBattleInput.lineMarkerGapSize = _skillEffectWall.wallGapDistance;
                    _creatureBattleInput.creatureInputDragMode = CreatureBattleInput.CreatureInputDragMode.points;
                    _creatureBattleInput._wallGapDelta = _skillEffectWall.wallSpacing;
                }
            break;
            case SkillMedium.AreaOfEffect:
                if (_selectedSkill.activationMethod == SkillActivationMethod.Auto)
                {
                    MakeSelectedSkillTheCurrentSkill();
                    _aoEtarget = _creatureTransform.position;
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

        // Every selection that is not Freeform, including a just-cancelled one, returns input to
        // vector dragging.
        if (_selectedSkill.activationMethod != SkillActivationMethod.Freeform)
        {
            _creatureBattleInput.creatureInputDragMode = CreatureBattleInput.CreatureInputDragMode.vector;
        }
    }

    /// <summary>
    /// After the base, silences the buttons of skills 1 to 4 that have cooled down. Buttons still
    /// cooling keep their fill, and RunDownSkillCooldown silences them when it finishes if the
    /// skill is still silenced.
    /// </summary>
    protected override void SilenceSkills()
    {
        base.SilenceSkills();

        for (int i = 1; i < 5; i++)
        {
            if (creatureInfo.skills[i].hasCooledDown)
            {
                arenaController.guiController.playerSkillButtons[i].Silence();
            }
        }
    }

    protected override void UnsilenceSkills()
    {      
        base.UnsilenceSkills();

        // Buttons come back only while the round is in progress and no skill effect has silenced
        // the creature. The current skill's button is skipped so it keeps its cooldown display.
        if (arenaController.matchController.matchState == MatchState.RoundInProgress && !_silencedThroughSkillEffect)
        {
            for (int i = 1; i < creatureInfo.skills.Length; i++)
            {
                if (i != _currentSkillID)
                {
                    arenaController.guiController.playerSkillButtons[i].Unsilence();
                }
            }
        }
    }

    /// <summary>
    /// Besides the base deselect, hides the projectile guide and returns input to vector dragging.
    /// </summary>
    public override void DeselectCurrentSkill()
    {        
        DisableCreatureProjectileGuide();
        base.DeselectCurrentSkill();
        _creatureBattleInput.creatureInputDragMode = CreatureBattleInput.CreatureInputDragMode.vector;
    }

    /// <summary>
    /// Only the marker's mesh is toggled; the icon object stays active and is just moved.
    /// </summary>
    private void ShowMovementIndicator(Vector3 _moveTarget)
    {
        _playerMovementIcon.transform.position = _moveTarget;
        _playerMovementIcon.movementIndicatorMesh.SetActive(true);
    }

    protected void HideMovementIndicator()
    {
        _playerMovementIcon.movementIndicatorMesh.SetActive(false);
    }

    /// <summary>
    /// After the base setup, both dash bars show the pressed colour, the same colour used for an
    /// exhausted dash.
    /// </summary>
    public override void WingClipHelperStart()
    {
        base.WingClipHelperStart();

        _dashBarRightFill.color = _dashBarRightSlider.colors.pressedColor;
        _dashBarLeftFill.color = _dashBarLeftSlider.colors.pressedColor;
    }
}
