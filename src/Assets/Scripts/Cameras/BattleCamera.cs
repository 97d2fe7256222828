/*
 * Moves and aims the battle camera. While a round runs, the GameplayCamera coroutine computes two
 * candidate positions each frame from how far apart the two focus creatures are, using curves and
 * the current preset's offsets. It blends the two by the focus creature's depth, smooth-damps the
 * camera there, and turns it toward a point between the creatures. Other presets are swapped in
 * through ReceiveTargetCameraPreset: a timed preset falls back to the gameplay preset, and a
 * preset with timeScale below 1 ramps Time.timeScale down until the round ends or the preset
 * expires. ReceiveTargets must run before a round starts, because both coroutines dereference the
 * creatures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleCamera : MonoBehaviour
{
  public ArenaController arenaController;

  private Transform _battleCamTransform;
  private Camera _battleCam;

  public Camera _particleCam;

  /// <summary>
  /// Preset read every frame by GameplayCamera. It is a class reference, so the pull-back methods
  /// write straight into the referenced preset object, normally gameplayPreset.
  /// </summary>
  private CameraPresetsComponent.BattleCameraPreset _currentPreset;
  private CameraPresetsComponent.BattleCameraPreset _portraitPreset;
  private CameraPresetsComponent.BattleCameraPreset _landscapePreset;

  //Targets
  private Creature _playerCreature;
  private Creature _opponentCreature;

  //Targets from the outlines
  private GameObject _cameraFocusCreature;
  private GameObject _cameraFocusOtherCreature;

  private Vector3 _cameraTargetVector;
  private Quaternion _cameraTargetRotation;
  private Vector3 _cameraFocusPoint;

  public CameraPresetsComponent.BattleCameraPreset gameplayPreset;
  public CameraPresetsComponent.BattleCameraPreset meleePreset;
  public CameraPresetsComponent.BattleCameraPreset projectilePreset;
  public CameraPresetsComponent.BattleCameraPreset evadePreset;
  public CameraPresetsComponent.BattleCameraPreset wallPreset;
  public CameraPresetsComponent.BattleCameraPreset shieldPreset;
  public CameraPresetsComponent.BattleCameraPreset aoePreset;
  public CameraPresetsComponent.BattleCameraPreset roundOverDefeatedPreset;
  public CameraPresetsComponent.BattleCameraPreset roundOverVictoryPreset;

  public bool endOfRoundActive;

  /// <summary>
  /// Amount added to or removed from the time scale once per frame, not per second.
  /// </summary>
  public float timeSlowdownRate;
  private float _targetTimeScale;
  private float _currentTimeScale;

  public float smoothTime;
  public float rotationSpeed;

  public AnimationCurve topBottomBlendCurve;

  public float lookPercentageMin;
  private float _lookPercentageMax;
  public AnimationCurve lookPercentageCurve;

  private float _currentXoffset;
  private float _currentZoffset;
  private float _currentYoffset;

  private float _lookPercentage;
  private float _distancePercentage;
  private float _topBottomPercentage;

  /// <summary>
  /// SmoothDamp velocity. It has to persist between frames for the damping to stay continuous.
  /// </summary>
  private Vector3 speed = Vector3.zero;

  [Header("Creature Bottom Screen Settings")]
  private Vector3 _bCameraTargetVector;
  private Vector3 _bCameraFocusPoint;
  private Quaternion _bCameraTargetRotation;

  [Space]
  public AnimationCurve bZOffsetCurve;
  [Space]
  public AnimationCurve bHeightCurve;

  public float b_maxLookPercentage;

  [Header("Creature Top Screen Settings")]
  private Vector3 _tCameraTargetVector;
  private Vector3 _tCameraFocusPoint;
  private Quaternion _tCameraTargetRotation;

  [Space]
  public AnimationCurve tZOffsetCurve;
  [Space]
  public AnimationCurve tHeightCurve;

  public float t_maxLookPercentage;

  [Space]
  [Header("Clamps")]
  public float MIN_X_CLAMP;
  public float MAX_X_CLAMP;

  [Space]
  public float MIN_Y_CLAMP;
  public float MAX_Y_CLAMP;

  [Space]
  public float MIN_Z_CLAMP;
  public float MAX_Z_CLAMP;

  private Job _enterBulletTime;
  private Job _waitForCameraInPosition;
  private Job _gameplayCameraJob;
  private Job _holdCameraJob;

  private float _holdCameraTimer;

  /// <summary>
  /// Compared against the 0–1 distance fraction, not against world units.
  /// </summary>
  public float pullBackDistance;
  public float pullBackYOffset;
  private bool _pullingBack;
  private float _pullBackTimer;

  /// <summary>
  /// Separation that maps to a distance fraction of 1. For example, creatures 3 units apart give
  /// 0.5, and 9 units apart clamp to 1.
  /// </summary>
  private float _maxCreatureDistance = 6f;

  public Material _creatureOutline;
  public Material _opponentOutline;

  public float xShift;

  /// <summary>
  /// Reused on every loop of RaycastCreatures, so outlines are rechecked about every 0.15 scaled
  /// seconds.
  /// </summary>
  private WaitForSeconds _outlineWait = new WaitForSeconds(0.15f);

  /// <summary>
  /// _battleCam must be cached before DisableBattleCamera uses it. Both cameras start off until
  /// EnableBattleCamera is called.
  /// </summary>
  void Awake()
  {
    _battleCamTransform = transform;
    _battleCam = GetComponent<Camera>();
    DisableBattleCamera();
  }

  void Start()
  {
    // Starting point for the first bullet-time ramp. EnableBulletTime refreshes it from
    // Time.timeScale anyway.
    _currentTimeScale = Time.timeScale;
  }

  void OnEnable()
  {
    // Round start launches the camera and outline loops. Round end ramps time back to normal. Both
    // handlers are removed in OnDisable.
    MatchController.onStartRound += MatchController_onStartMatch;
    MatchController.onEndRound += MatchController_onEndRound;
  }

  void MatchController_onStartMatch()
  {
    StartGameplayCameraProcess();
  }

  void MatchController_onEndRound()
  {
    DisableBulletTime();
  }

  public void ReceiveTargets(Creature playerCreature, Creature opponentCreature)
  {
    _playerCreature = playerCreature;
    _opponentCreature = opponentCreature;

    _cameraFocusCreature = _playerCreature.gameObject;
    _cameraFocusOtherCreature = _opponentCreature.gameObject;
  }

  private void SetPlayerCreatureMeshAsCameraFocus()
  {
    _cameraFocusCreature = _playerCreature.creatureMesh;
    _cameraFocusOtherCreature = _opponentCreature.creatureMesh;
  }

  private void SetOpponentCreatureMeshAsCameraFocus()
  {
    _cameraFocusCreature = _opponentCreature.creatureMesh;
    _cameraFocusOtherCreature = _playerCreature.creatureMesh;
  }

  /// <summary>
  /// Only colliders on layer 14 are hit. If the first hit toward a creature is tagged Creature,
  /// nothing blocks the view and its outline is removed. If something else is hit first, the
  /// outline is added in that side's colour. If nothing is hit, the outline stays as it was.
  /// </summary>
  IEnumerator RaycastCreatures()
  {
    LayerMask layerMask = 1 << 14;

    // The loop waits before each check and stops once the round leaves RoundInProgress. Both
    // outlines are then removed.
    while (arenaController.matchController.matchState == MatchState.RoundInProgress)
    {
      yield return _outlineWait;
      Vector3 playerDirection = _playerCreature.transform.position - _battleCamTransform.position;
      Vector3 opponentDirection = _opponentCreature.transform.position - _battleCamTransform.position;

      RaycastHit hit;
      if(Physics.Raycast(_battleCamTransform.position, playerDirection, out hit, Mathf.Infinity, layerMask))
      {
        if(hit.collider.CompareTag("Creature"))
        {
          _playerCreature.RemoveOutline();
        }
        else
        {
          _playerCreature._outlineMaterial = _creatureOutline;
          _playerCreature.AddOutline();
        }
      }

      RaycastHit otherHit;
      if (Physics.Raycast(_battleCamTransform.position, opponentDirection, out otherHit, Mathf.Infinity, layerMask))
      {
        if (otherHit.collider.CompareTag("Creature"))
        {
          _opponentCreature.RemoveOutline();
        }
        else
        {
          _opponentCreature._outlineMaterial = _opponentOutline;
          _opponentCreature.AddOutline();
        }
      }
    }

    _playerCreature.RemoveOutline();
    _opponentCreature.RemoveOutline();
  }

  IEnumerator GameplayCamera()
  {
    while(true)
    {
      _currentZoffset = -1.5f;
      _currentYoffset = 2.4f;

      // Normalised separation of the focus creatures: world distance divided by 6, clamped to 0–1.
      _distancePercentage = Vector3.Distance(_cameraFocusCreature.transform.position, _cameraFocusOtherCreature.transform.position) / _maxCreatureDistance;
      _distancePercentage = Mathf.Clamp(_distancePercentage, 0f, 1f);

      // Pull-back is only managed while the gameplay preset is active and the round is in
      // progress.
      if(_currentPreset == gameplayPreset && arenaController.matchController.matchState == MatchState.RoundInProgress)
      {
        // The opponent being off-screen while the creatures are closer than 0.65 × 6 = 3.9 units
        // starts a pull-back.
        if(_opponentCreature._creatureRenderer.isVisible == false && !_pullingBack && _distancePercentage < 0.65f)
        {
          StartPullBack();
        }

        if(_pullingBack)
        {
          _pullBackTimer += Time.deltaTime;

          // A pull-back ends when the creatures separate past 3.9 units. It also ends after 2.5
          // seconds if the opponent is visible again and the fraction is below pullBackDistance.
          if (_distancePercentage > 0.65)
          {
            EndPullBack();
          }

          if(_pullBackTimer > 2.5f && _opponentCreature._creatureRenderer.isVisible && _distancePercentage < pullBackDistance)
          {
            EndPullBack();
          }
        }
      }

      // Bottom candidate: height and z offset are lerped between the preset's b_ minimum and
      // maximum, weighted by the curves at the distance fraction. The height is absolute, not
      // relative to the creature.
      _currentYoffset = Mathf.Lerp(_currentPreset.b_MIN_Y_OFFSET, _currentPreset.b_MAX_Y_OFFSET, bHeightCurve.Evaluate(_distancePercentage));
      _currentZoffset = Mathf.Lerp(_currentPreset.b_MIN_Z_OFFSET, _currentPreset.b_MAX_Z_OFFSET, bZOffsetCurve.Evaluate(_distancePercentage));

      _bCameraTargetVector = new Vector3(_cameraFocusCreature.transform.position.x, _currentYoffset, _cameraFocusCreature.transform.position.z + _currentZoffset);

      if(_currentPreset.enableClamping)
      {
        _bCameraTargetVector.x = Mathf.Clamp(_bCameraTargetVector.x, MIN_X_CLAMP, MAX_X_CLAMP);
        _bCameraTargetVector.y = Mathf.Clamp(_bCameraTargetVector.y, MIN_Y_CLAMP, MAX_Y_CLAMP);
        _bCameraTargetVector.z = Mathf.Clamp(_bCameraTargetVector.z, MIN_Z_CLAMP, MAX_Z_CLAMP);
      }

      // Top candidate, built the same way from the t_ offsets and curves.
      _currentYoffset = Mathf.Lerp(_currentPreset.t_MIN_Y_OFFSET, _currentPreset.t_MAX_Y_OFFSET, tHeightCurve.Evaluate(_distancePercentage));
      _currentZoffset = Mathf.Lerp(_currentPreset.t_MIN_Z_OFFSET, _currentPreset.t_MAX_Z_OFFSET, tZOffsetCurve.Evaluate(_distancePercentage));

      _tCameraTargetVector = new Vector3(_cameraFocusCreature.transform.position.x, _currentYoffset, _cameraFocusCreature.transform.position.z + _currentZoffset);

      if (_currentPreset.enableClamping)
      {
        _tCameraTargetVector.x = Mathf.Clamp(_tCameraTargetVector.x, MIN_X_CLAMP, MAX_X_CLAMP);
        _tCameraTargetVector.y = Mathf.Clamp(_tCameraTargetVector.y, MIN_Y_CLAMP, MAX_Y_CLAMP);
        _tCameraTargetVector.z = Mathf.Clamp(_tCameraTargetVector.z, MIN_Z_CLAMP, MAX_Z_CLAMP);
      }

      //Global for lerping
      _topBottomPercentage = Mathf.InverseLerp(-3f, 3f, _cameraFocusCreature.transform.position.z);
      _cameraTargetVector = Vector3.Lerp(_bCameraTargetVector, _tCameraTargetVector, topBottomBlendCurve.Evaluate(_topBottomPercentage));

      // x is replaced by a point xShift of the way from the focus creature toward the other one.
      // For example, 0.5 gives the midpoint. This x is always clamped, whatever the preset says.
      Vector3 xVector = Vector3.Lerp(_cameraFocusCreature.transform.position, _cameraFocusOtherCreature.transform.position, xShift);
      xVector.x = Mathf.Clamp(xVector.x, MIN_X_CLAMP, MAX_X_CLAMP);

      _cameraTargetVector = new Vector3(xVector.x, _cameraTargetVector.y, _cameraTargetVector.z);

      //Applying Vectors
      _battleCamTransform.position = Vector3.SmoothDamp(transform.position, _cameraTargetVector, ref speed, _currentPreset.smoothTime);

      //Global rotation towards focus
      _lookPercentageMax = Mathf.Lerp(b_maxLookPercentage, t_maxLookPercentage, _topBottomPercentage);
      _lookPercentage = Mathf.Lerp(lookPercentageMin, _lookPercentageMax, lookPercentageCurve.Evaluate(_distancePercentage));

      // A preset lookPercentage of 0 means use the computed value. Any other value is used
      // directly.
      if(_currentPreset.lookPercentage != 0)
      {
        _lookPercentage = _currentPreset.lookPercentage;
      }

      _cameraFocusPoint = LerpPercent(_cameraFocusCreature.transform.position, _cameraFocusOtherCreature.transform.position, _lookPercentage);
      _cameraTargetRotation = Quaternion.LookRotation(_cameraFocusPoint - _battleCamTransform.position);
      // Each frame the rotation closes a deltaTime × rotationSpeed fraction of the gap. deltaTime
      // is scaled, so turning slows during bullet time.
      _battleCamTransform.localRotation = Quaternion.Lerp(_battleCamTransform.localRotation, _cameraTargetRotation, Time.deltaTime * rotationSpeed);

      yield return null;
    }
  }

  /// <summary>
  /// Moving the minimum look fraction to 0.4 shifts the aim toward the other creature. Raising both
  /// maximum heights lifts the camera as the creatures separate.
  /// </summary>
  private void StartPullBack()
  {
    _pullingBack = true;
    _pullBackTimer = 0f;
    lookPercentageMin = 0.4f;

    _currentPreset.b_MAX_Y_OFFSET = pullBackYOffset;
    _currentPreset.t_MAX_Y_OFFSET = pullBackYOffset;
  }

  /// <summary>
  /// The maximum heights go back to fixed values of 5 and 6, not to what the preset held before
  /// StartPullBack.
  /// </summary>
  private void EndPullBack()
  {
    _pullingBack = false;
    lookPercentageMin = 0f;

    _currentPreset.b_MAX_Y_OFFSET = 5f;
    _currentPreset.t_MAX_Y_OFFSET = 6f;
  }

  /// <summary>
  /// Unclamped lerp. A percent of 0 returns start, 1 returns end, and values outside 0–1
  /// extrapolate past either point.
  /// </summary>
  Vector3 LerpPercent(Vector3 start, Vector3 end, float percent)
  {
    return (start + percent * (end - start));
  }

  public void JumpToCorrectPosition()
  {

  }

  public void EnableBattleCamera()
  {
    _battleCam.enabled = true;
    _particleCam.enabled = true;
  }

  public void DisableBattleCamera()
  {
    _battleCam.enabled = false;
    _particleCam.enabled = false;
  }

  /// <summary>
  /// Only the battle camera is switched off. The particle camera keeps its state.
  /// </summary>
  public void EnableTrailerCam()
  {
    _battleCam.enabled = false;
  }

  public void DisableTrailerCam()
  {
    _battleCam.enabled = true;
  }

  /// <summary>
  /// Any running gameplay loop is killed first, so only one updates the camera. The outline job is
  /// not stored; it stops on its own when the round state changes.
  /// </summary>
  public void StartGameplayCameraProcess()
  {
    _currentPreset = gameplayPreset;
    if (_gameplayCameraJob != null)
    {
      _gameplayCameraJob.kill();
    }
    _gameplayCameraJob = new Job(GameplayCamera(), true);
    new Job(RaycastCreatures(), true);
  }
  
  /// <summary>
  /// A time of -1 holds the preset until something else switches it. Any other value restarts the
  /// hold countdown. A timeScale below 1 starts bullet time.
  /// </summary>
  public void ReceiveTargetCameraPreset(CameraPresetsComponent.BattleCameraPreset targetPreset)
  {
    _currentPreset = targetPreset;

    if (_currentPreset.time != -1)
    {
      if (_holdCameraJob != null)
      {
        _holdCameraJob.kill();
      }
      _holdCameraJob = new Job(HoldCameraPreset(), true);
    }

    if (_currentPreset.timeScale < 1f)
    {
      EnableBulletTime();
    }
  }

  /// <summary>
  /// Setting endOfRoundActive stops SwitchToGameplayPreset from restoring the gameplay preset and
  /// stops pitch changes during the time ramps. The camera shows one creature first under the
  /// defeated preset, then WaitForCameraToBeInPosition shows the other under the victory preset.
  /// </summary>
  public void SwitchToRoundOverPreset(bool focusOnPlayerFirst)
  {
    endOfRoundActive = true;

    if(focusOnPlayerFirst)
    {
      SetPlayerCreatureMeshAsCameraFocus();
      PlayWinMusic();
	
    }
    else
    {
      SetOpponentCreatureMeshAsCameraFocus();
      PlayLoseMusic();
    }

    //First pass 
    ReceiveTargetCameraPreset(roundOverDefeatedPreset);

    _waitForCameraInPosition = new Job(WaitForCameraToBeInPosition(focusOnPlayerFirst), true);
  }
  
    /// <summary>
    /// An even draw from 0–99 picks the first of two events, so each is chosen about half the time.
    /// Channel volumes are set from the player's options before the event is posted, and Ambience
    /// uses the SFX volume.
    /// </summary>
    private void PlayLoseMusic()
    {
		System.Random rand = new System.Random();
		int randomInt = rand.Next(0,100);
		if(randomInt%2 == 0){
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = arenaController.cblManager.playerInfo.optionsData.musicVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.EventManager.Instance.PostEvent("RoundOverLose1",Fabric.EventAction.PlaySound, arenaController.cblManager.audioManager);
			Fabric.EventManager.Instance.PostEvent("RoundOverLose1",Fabric.EventAction.SetVolume, arenaController.cblManager.audioManager);
		}else{
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = arenaController.cblManager.playerInfo.optionsData.musicVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.EventManager.Instance.PostEvent("RoundOverLose2",Fabric.EventAction.PlaySound, arenaController.cblManager.audioManager);
			Fabric.EventManager.Instance.PostEvent("RoundOverLose2",Fabric.EventAction.SetVolume, arenaController.cblManager.audioManager);
		}
    }
	
    private void PlayWinMusic()
    {
		System.Random rand = new System.Random();
		int randomInt = rand.Next(0,100);
		if(randomInt%2 == 0){
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = arenaController.cblManager.playerInfo.optionsData.musicVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.EventManager.Instance.PostEvent("RoundOverWin1",Fabric.EventAction.PlaySound, arenaController.cblManager.audioManager);
			Fabric.EventManager.Instance.PostEvent("RoundOverWin1",Fabric.EventAction.SetVolume, arenaController.cblManager.audioManager);
		}else{
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = arenaController.cblManager.playerInfo.optionsData.musicVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = arenaController.cblManager.playerInfo.optionsData.sfxVolume;
			Fabric.EventManager.Instance.PostEvent("RoundOverWin2",Fabric.EventAction.PlaySound, arenaController.cblManager.audioManager);
			Fabric.EventManager.Instance.PostEvent("RoundOverWin2",Fabric.EventAction.SetVolume, arenaController.cblManager.audioManager);
		}
    }

  /// <summary>
  /// The round-over sequence is killed and endOfRoundActive cleared before SwitchToGameplayPreset.
  /// Otherwise that method would skip restoring the gameplay preset.
  /// </summary>
  public void ResetToGameplayPreset()
  {
    if(_waitForCameraInPosition != null)
    {
      _waitForCameraInPosition.kill();
    }

    _cameraFocusCreature = _playerCreature.gameObject;
    _cameraFocusOtherCreature = _opponentCreature.gameObject;

    endOfRoundActive = false;
    SwitchToGameplayPreset(0f);
  }

  /// <summary>
  /// Relies on GameplayCamera still updating _cameraTargetVector. Each phase ends once the camera
  /// is within 0.5 units of its target.
  /// </summary>
  IEnumerator WaitForCameraToBeInPosition(bool focusOnPlayer)
  {
    while(Vector3.Distance(_battleCamTransform.position, _cameraTargetVector) > 0.5f)
    {
      yield return null;
    }

    ReceiveTargetCameraPreset(roundOverVictoryPreset);

    if(focusOnPlayer)
    {
      SetOpponentCreatureMeshAsCameraFocus();
    }
    else
    {
      SetPlayerCreatureMeshAsCameraFocus();
    }

    while (Vector3.Distance(_battleCamTransform.position, _cameraTargetVector) > 0.5f)
    {
      yield return null;
    }

    endOfRoundActive = false;
  }

  /// <summary>
  /// The ramp starts from whatever time scale is currently in effect.
  /// </summary>
  void EnableBulletTime()
  {
    _currentTimeScale = Time.timeScale;
    _targetTimeScale = _currentPreset.timeScale;

    _enterBulletTime = new Job(EnterBulletTime(), true);
  }

  /// <summary>
  /// Steps down once per frame and may overshoot the target. For example, with a rate of 0.25 and a
  /// target of 0.3, the scale goes 0.75, 0.5, 0.25 and stops at 0.25. fixedDeltaTime is scaled from
  /// 0.02 by the same factor, so physics steps per real second stay constant.
  /// </summary>
  IEnumerator EnterBulletTime()
  {
    while(_currentTimeScale > _targetTimeScale)
    {
      _currentTimeScale -= timeSlowdownRate;
      
      if (_currentTimeScale < 0.001f)
      {
        _currentTimeScale = 0.001f;
      }

      if(!endOfRoundActive)
      {
        arenaController.cblManager.audioController.SetChannelPitches(_currentTimeScale);
      }

      Time.timeScale = _currentTimeScale;
      Time.fixedDeltaTime = 0.02f * _currentTimeScale;
      yield return null;
    }
  }

  /// <summary>
  /// The slowdown is killed first so the two ramps do not fight over Time.timeScale.
  /// </summary>
  void DisableBulletTime()
  {
    if(_enterBulletTime != null)
    {
      _enterBulletTime.kill();
    }

    _targetTimeScale = 1f;
    new Job(ExitBulletTime(), true);
  }

  /// <summary>
  /// The last step can pass 1, so the exact normal values are set after the loop. Audio pitch is
  /// always reset to 1 here, even at the end of a round.
  /// </summary>
  IEnumerator ExitBulletTime()
  {
    while (_currentTimeScale < _targetTimeScale)
    {
      _currentTimeScale += timeSlowdownRate;

      if (_currentTimeScale < 0.001f)
      {
        _currentTimeScale = 0.001f;
      }

      if (!endOfRoundActive)
      {
        arenaController.cblManager.audioController.SetChannelPitches(_currentTimeScale);
      }

      Time.timeScale = _currentTimeScale;
      Time.fixedDeltaTime = 0.02f * _currentTimeScale;
      yield return null;
    }

    arenaController.cblManager.audioController.SetChannelPitches(1f);

    Time.timeScale = 1f;
    Time.fixedDeltaTime = 0.02f;
  }

  /// <summary>
  /// Counts down in scaled time, so a hold lasts longer in real time while bullet time is on.
  /// </summary>
  IEnumerator HoldCameraPreset()
  {
    _holdCameraTimer = _currentPreset.time;

    while (_holdCameraTimer > 0f)
    {
      _holdCameraTimer -= Time.deltaTime;
      yield return null;
    }

    SwitchToGameplayPreset(0f);
  }

  /// <summary>
  /// Time is always ramped back to normal. The preset only returns to gameplay when no round-over
  /// sequence is running.
  /// </summary>
  public void SwitchToGameplayPreset(float delay)
  {
    DisableBulletTime();

    if (!endOfRoundActive)
    {
      StartCoroutine(SwitchToGameplay(delay));
    }
  }

  IEnumerator SwitchToGameplay(float delay)
  {
    yield return new WaitForSeconds(delay);

    _currentPreset = gameplayPreset;
  }

  void OnDisable()
  {
    MatchController.onStartRound -= MatchController_onStartMatch;
    MatchController.onEndRound -= MatchController_onEndRound;
  }

  /// <summary>
  /// The blended target is drawn before any colour is set. Yellow marks the bottom candidate, blue
  /// the top candidate and green the look point.
  /// </summary>
  void OnDrawGizmos()
  {
    Gizmos.DrawSphere(_cameraTargetVector, 0.1f);

    Gizmos.color = Color.yellow;
    Gizmos.DrawSphere(_bCameraTargetVector, 0.1f);

    Gizmos.color = Color.blue;
    Gizmos.DrawSphere(_tCameraTargetVector, 0.1f);

    Gizmos.color = Color.green;
    Gizmos.DrawSphere(_cameraFocusPoint, 0.1f);
  }
}
