/*
 * Turns mouse or touch input during a round into movement orders for the player creature. Each of
 * three states (noInput, InputStart, Dragging) runs a polling coroutine inside a Job; the state
 * property kills the old Job and starts the new one on every assignment. A press enters InputStart
 * and records where it began. Releasing before the pointer travels far sends a target position,
 * while travelling further switches to Dragging. On release, vector mode sends one direction,
 * while points mode lays pooled line markers along the path, hands them to the creature and clears
 * them after lineMarkersResetTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;
using System;


public class CreatureBattleInput : MonoBehaviour
{
    
    /// <summary>
    /// vector turns a drag into one direction and points into a trail of markers; assigning through
    /// the property also sets dragDelta.
    /// </summary>
    public enum CreatureInputDragMode
    {
        vector,
        points
    }

    public enum CreatureInputState
    {
        noInput,
        InputStart,
        Dragging
    }

    CreatureInputState _creatureInputState;
    /// <summary>
    /// Every assignment, even of the current value, kills the old Job and starts a new coroutine,
    /// so re-setting the same state restarts it; GetUpdatedInputPosition compares before assigning,
    /// which avoids that restart.
    /// </summary>
    public CreatureInputState creatureInputState
    {
        get { return _creatureInputState;}
        set 
        {
            ExitState(_creatureInputState); 
            _creatureInputState = value;
            EnterState(_creatureInputState);            
        }
    }
    CreatureInputDragMode _creatureInputDragMode;
    /// <summary>
    /// Only assignments through this property update dragDelta; writing the field directly would
    /// leave the threshold unchanged.
    /// </summary>
    public CreatureInputDragMode creatureInputDragMode
    {
        get { return _creatureInputDragMode; }
        set { _creatureInputDragMode = value; SetDragDelta(_creatureInputDragMode); }
    }
    /// <summary>
    /// Compared with a squared pixel distance, not a distance: 1000 needs about 31.6 pixels of
    /// movement and 100 about 10. It starts at 1000 to match vector, the enum's default value.
    /// </summary>
    int dragDelta = 1000;
    Creature _playerCreature;
    BattleCamera _battleCamera;
    Camera _currentCamera;
    ArenaController _arenaController;
    MatchController _matchController;
    Job noInput;
    Job inputStart;
    Job dragging;

    Vector2 _initialInputPositionRaw;
    Vector2 _finalInputPositionRaw;
    /// <summary>
    /// Fallback ground used when the walkable raycast misses: a horizontal plane at height 0.5
    /// facing up.
    /// </summary>
    Plane _inputPlane = new Plane(Vector3.up, new Vector3(0, 0.5f, 0));
    public LayerMask walkableLayer;
    /// <summary>
    /// Set by FireRaycast; it decides whether a tap target is sent and whether a sampled trail
    /// point is kept.
    /// </summary>
    bool _validLocation;
    Vector3 _initialInputPosition;
    Vector3 _finalDragPosition;
    Vector3 _finalCreatureTarget;
    Vector3 _finalCreatureDirection;
    public int maxDragDelta;
    /// <summary>
    /// In points mode, the squared pixel distance since the last sample that must be passed before
    /// another trail point is taken.
    /// </summary>
    public int _wallGapDelta;
    Vector2 _inputMoveDelta;
    /// <summary>
    /// _inputDragAmount and _totalDragAmount both receive the squared pixel distance moved, and all
    /// three amounts are zeroed when noInput is entered.
    /// </summary>
    private float _inputDragAmount;
    private float _totalDragAmount;
    private float _currentDragAmount;

    /// <summary>
    /// Tracks the T-key slow-motion toggle.
    /// </summary>
    bool _debugINSLOWMO;

    public int maxLineMarkers;
    /// <summary>
    /// Markers of the current trail. The creature receives this same list instance, which
    /// ClearLineMarkers later despawns and empties.
    /// </summary>
    List<GameObject> _lineMarkerObjects = new List<GameObject>();
    public List<GameObject> LineMarkerObjects
    {
        get { return _lineMarkerObjects; }
        set { _lineMarkerObjects = value; }
    }
    public float lineMarkersResetTime;
    public float lineMarkerGapSize;
    public GameObject lineMarker;
    List<Vector3> inputPoints = new List<Vector3>();

	/// <summary>
	/// Dependencies are resolved through the Creature on this object, so its arenaController must
	/// be set by now. The inspector value of maxLineMarkers is overwritten with 12 before the pool
	/// is sized from it, and entering noInput last starts polling.
	/// </summary>
	void Start () {
        _playerCreature = GetComponent<Creature>();
        _arenaController = _playerCreature.arenaController;
        _battleCamera = _arenaController.battleCamera;
        _currentCamera = _battleCamera.GetComponent<Camera>();
        _matchController = _arenaController.matchController;
        maxLineMarkers = 12;
        AddToObjectPool();
        creatureInputState = CreatureInputState.noInput;
	}

    void AddToObjectPool()
    {
        // Registers a TrashMan bin for the marker prefab that preallocates maxLineMarkers
        // instances, for use with TrashMan.spawn and despawn below.
        TrashManRecycleBin _recycleBin = new TrashManRecycleBin();
        _recycleBin.prefab = lineMarker;
        _recycleBin.instancesToPreallocate = maxLineMarkers;
        TrashMan.manageRecycleBin( _recycleBin );
    }

	//State Machine Controls
    #region

    void ExitState(CreatureInputState stateExited)
    {
        // Only the Job of the state being left is killed. The null checks cover the first
        // assignment from Start, where no Job exists yet.
        switch(stateExited)
        {
            case CreatureInputState.noInput :
                if (noInput != null){noInput.kill();} break;
            case CreatureInputState.InputStart :
                if (inputStart != null) { inputStart.kill(); } break;
            case CreatureInputState.Dragging :
                if (dragging != null) { dragging.kill(); } break;
            default : break;
        }
    }

    void EnterState(CreatureInputState stateEntered)
    {
        // A new Job is created on every entry, replacing the field's previous reference.
        switch (stateEntered)
       {
            case CreatureInputState.noInput:
                noInput = new Job(NoInput()); break;
            case CreatureInputState.InputStart:
                inputStart = new Job(InputStart()); break;
            case CreatureInputState.Dragging:
                dragging = new Job(Dragging()); break;
            default: break;
        }
    }

    void SetDragDelta(CreatureInputDragMode dragMode)
    {
        switch(dragMode)
        {
            case CreatureInputDragMode.vector : 
                dragDelta = 1000;
                break;
            case CreatureInputDragMode.points : 
                dragDelta = 100;
                break;
            default : break;
        }
    }
    #endregion
    IEnumerator NoInput()
    {
       _inputDragAmount = 0;
       _totalDragAmount = 0;
       _currentDragAmount = 0;
        while (_creatureInputState == CreatureInputState.noInput)
       {
           // Input is only looked for while the match state is RoundInProgress.
           if (_matchController.matchState == MatchState.RoundInProgress)
           {
               LookForTouchInput();
               LookForMouseInput();
           }
            yield return null;
       }
        yield return null; 
    }

    IEnumerator InputStart()
    {
        // Records the start point in screen pixels; _finalCreatureTarget takes the arena point
        // under the pointer at press time, which a quick release sends to the creature.
        _initialInputPositionRaw = Input.mousePosition;
        GetInputPointRelativeToArena(ref _initialInputPosition);
        _finalCreatureTarget = _initialInputPosition;
        while (_creatureInputState == CreatureInputState.InputStart)
        {
            HandleTouchInput();
            HandleMouseInput();
            yield return null;
        }
        
        yield return null;
    }

    IEnumerator Dragging()
    {
        while (_creatureInputState == CreatureInputState.Dragging)
        {
            // _currentDragAmount copies the total each frame before the handlers recompute it.
            _currentDragAmount = _totalDragAmount;
            HandleTouchDragging();
            HandleMouseDragging();
            if(creatureInputDragMode == CreatureInputDragMode.points)
            {
                // Ends the drag as if released once the trail holds more than maxLineMarkers
                // markers.
                if(LineMarkerObjects.Count > maxLineMarkers)
                {
                    EndWallDragging();   
                }
            }
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Finishes a drag from outside the input handlers: it resolves the current pointer point,
    /// sends a direction or points, and returns to noInput.
    /// </summary>
    public void EndWallDragging()
    {
        GetInputPointRelativeToArena(ref _finalDragPosition);
        SendTargetPointsToCreature();   
        creatureInputState = CreatureInputState.noInput;
    }

    #region Private Methods

    #region Mouse Input
    /// <summary>
    /// Calls to a Conditional method are kept only when at least one listed symbol is defined, so
    /// touch-only builds drop them and LookForTouchInput does the work; in the editor, both sets
    /// can run.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("UNITY_WEBGL")]
    [System.Diagnostics.Conditional("UNITY_STANDALONE")]
    void LookForMouseInput()
    {
        _totalDragAmount = 0;
        if(Input.GetMouseButtonDown(0))
        {
            creatureInputState = CreatureInputState.InputStart;
        }
        // A, S, D and F forward skills 1 to 4 to the GUI controller.
        if(Input.GetKeyDown(KeyCode.A))
        {
            _arenaController.guiController.SkillButtonPressed(1);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            _arenaController.guiController.SkillButtonPressed(2);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            _arenaController.guiController.SkillButtonPressed(3);
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            _arenaController.guiController.SkillButtonPressed(4);
        }
        // T toggles slow motion: a time scale of 0.125 gives fixedDeltaTime 0.02 × 0.125 = 0.0025,
        // keeping the same number of physics steps per scaled second; toggling back restores 1 and
        // 0.02.
        if(Input.GetKeyDown(KeyCode.T))
        {
            if(!_debugINSLOWMO)
            {
                Time.timeScale = 0.125f;
                Time.fixedDeltaTime = 0.02F * Time.timeScale;
                _debugINSLOWMO = true;
            }
            else
            {
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02F * Time.timeScale;
                _debugINSLOWMO = false;
            }
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("UNITY_STANDALONE")]
    [System.Diagnostics.Conditional("UNITY_WEBGL")]
    void HandleMouseInput()
    {
       // Updating the position can itself switch to Dragging once the movement passes dragDelta.
       GetUpdatedInputPosition();

       if(Input.GetMouseButtonUp(0))
       {
            // A release over a UI element sends nothing but still returns to noInput.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                SendTargetPositionToCreature();
            }
            creatureInputState = CreatureInputState.noInput;
       }
    }

    [System.Diagnostics.Conditional("UNITY_STANDALONE")]
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("UNITY_WEBGL")]
    void HandleMouseDragging()
    {
        GetUpdatedInputPosition();

        if (Input.GetMouseButtonUp(0))
        {      
            // On release, the final arena point is resolved, then a direction or the trail is
            // sent.
            GetInputPointRelativeToArena(ref _finalDragPosition);
            SendTargetPointsToCreature();   
            creatureInputState = CreatureInputState.noInput;
        }      
    }


    #endregion

    #region Touch Input

    [System.Diagnostics.Conditional("UNITY_IOS")]
    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    [System.Diagnostics.Conditional("UNITY_WSA_10_0")]
	void LookForTouchInput()
    {
        _totalDragAmount = 0;
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Touches that begin over UI are ignored entirely, whereas the mouse path checks
                // UI only at release.
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    creatureInputState = CreatureInputState.InputStart;
                }
            }
        }
    }

    [System.Diagnostics.Conditional("UNITY_IOS")]
    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    [System.Diagnostics.Conditional("UNITY_WSA_10_0")]
    void HandleTouchInput()
    {
        GetUpdatedInputPosition();

        if (Input.touchCount > 0)
        {
            if (_inputDragAmount > dragDelta)
            {
                creatureInputState = CreatureInputState.Dragging;
            }

            // A touch that ends while still in InputStart counts as a tap and sends the press-time
            // target.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                SendTargetPositionToCreature();
                creatureInputState = CreatureInputState.noInput;
            }
        }
    }

    [System.Diagnostics.Conditional("UNITY_WSA_10_0")]
    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    [System.Diagnostics.Conditional("UNITY_IOS")]
    void HandleTouchDragging()
    {
        GetUpdatedInputPosition();

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                GetInputPointRelativeToArena(ref _finalDragPosition);
                SendTargetPointsToCreature();
                creatureInputState = CreatureInputState.noInput;
            }
        }
    }
    #endregion



    void GetUpdatedInputPosition()
    {
        // Movement is measured from _initialInputPositionRaw as a squared length, using
        // Input.mousePosition for touch too; for example, 20 pixels right and 25 up gives 400 +
        // 625 = 1025, which passes 1000 in vector mode.
        _finalInputPositionRaw = Input.mousePosition;
        _inputMoveDelta = _finalInputPositionRaw - _initialInputPositionRaw;
        _totalDragAmount = _inputMoveDelta.sqrMagnitude;
        _inputDragAmount = _totalDragAmount;
        if(_inputDragAmount > dragDelta)
        {
            if (creatureInputDragMode == CreatureInputDragMode.points)
            {
                _currentDragAmount = _inputDragAmount;
                // Once the squared distance since the last sample passes _wallGapDelta, the arena
                // point under the pointer is sampled; a valid sample starts or extends the trail.
                if (_currentDragAmount > _wallGapDelta)
                {
                    Vector3 newPoint = FireRaycast(_finalInputPositionRaw);
                    if(_validLocation)
                    {
                        if (inputPoints.Count == 0)
                        {
                            inputPoints.Add(newPoint);
                            LineMarkerObjects.Add(TrashMan.spawn(lineMarker, inputPoints[inputPoints.Count - 1], new Quaternion()));
                        }
                        else
                        {
                            float distance = Vector3.Distance(inputPoints[inputPoints.Count - 1], newPoint);
                            // Beyond 0.5 world units, distance / lineMarkerGapSize truncated gives
                            // the number of points to add. For example, 2.0 / 0.5 gives 4, and the
                            // fractions passed are 1/4, 1/3, 1/2 and 1, each taken from the newest
                            // trail point toward newPoint; additions stop at maxLineMarkers.
                            if (distance > 0.5f)
                            {    
                                distance /= lineMarkerGapSize;
                                int temp = (int)distance;
                                for (int i = temp; i > 0; i--)
                                {
                                    if (LineMarkerObjects.Count < maxLineMarkers)
                                    {
                                        inputPoints.Add(LerpPercent.GetLerpPercent(inputPoints[inputPoints.Count - 1], newPoint, 1.0f / i));

                                        LineMarkerObjects.Add(TrashMan.spawn(lineMarker, inputPoints[inputPoints.Count - 1], new Quaternion()));
                                    }
                                }
                            }
                            else
                            {
                                // Shorter moves add newPoint itself, subject to the same cap.
                                if (LineMarkerObjects.Count < maxLineMarkers)
                                {
                                    inputPoints.Add(newPoint);
                                    LineMarkerObjects.Add(TrashMan.spawn(lineMarker, inputPoints[inputPoints.Count - 1], new Quaternion()));
                                }
                            }
                        }
                        
                    }
                    // The sample origin moves to the current pointer, so the next _wallGapDelta
                    // check measures from here.
                    _currentDragAmount = 0;
                    _initialInputPositionRaw = Input.mousePosition;
                }
            }
            // Any move past dragDelta enters Dragging in both modes.
            if (creatureInputState != CreatureInputState.Dragging)
            {
                creatureInputState = CreatureInputState.Dragging;
            }

        }
       
    }

    void GetInputPointRelativeToArena(ref Vector3 vectorIn)
    {
        // vectorIn is replaced by the arena point under the pointer, and keeps its old value only
        // when FireRaycast hits nothing.
        if (creatureInputState == CreatureInputState.Dragging)
        {
            vectorIn = FireRaycast(vectorIn);
        }
        else
        {
            vectorIn = FireRaycast(vectorIn);
        }
    }

    Vector3 FireRaycast(Vector3 vectorIn)
    {
        // The ray always starts from Input.mousePosition through _currentCamera; the argument is
        // only the value returned when both raycasts miss.
        Ray ray = _currentCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, walkableLayer))
        {
            vectorIn = hit.point;
            _validLocation = true;
        }
        else
        {
            float distance = 0;
            // When the walkable raycast misses, the point falls back to the plane; if the ray is
            // parallel to the plane or points away from it, the point stays unchanged.
            if (_inputPlane.Raycast(ray, out distance))
            {
                vectorIn = ray.GetPoint(distance);
            }

            // A miss clears validity except during vector-mode dragging, where the earlier value
            // is kept.
            if (creatureInputState != CreatureInputState.Dragging)
            {
                _validLocation = false;
            }

            if (creatureInputDragMode == CreatureInputDragMode.points && creatureInputState == CreatureInputState.Dragging)
            {

                _validLocation = false;
            }
        }
        return vectorIn;
    }
    

    #endregion

    #region Communicate with Player Character
    public void SendTargetPositionToCreature()
    {
        // Orders go out only while a round is in progress and not paused, and a tap target is sent
        // only if its press point was valid.
        if (_matchController.matchState == MatchState.RoundInProgress && !_matchController.matchPaused)
        {
            if (_validLocation)
            {
                _playerCreature.ReceiveTargetPosition(_finalCreatureTarget);
            }
            
        }
    }

    void SendTargetPointsToCreature()
    {
        if (_matchController.matchState == MatchState.RoundInProgress && !_matchController.matchPaused)
        {
            if (creatureInputDragMode == CreatureInputDragMode.vector)
            {
                // The direction runs from press point to release point and is normalized: for
                // example, (0,0.5,0) to (3,0.5,4) gives (0.6,0,0.8), and identical points give
                // zero.
                _finalCreatureDirection = (_finalDragPosition - _finalCreatureTarget).normalized;
                _playerCreature.ReceiveTargetDirection(_finalCreatureDirection);
            }
            else
            {
                Vector3 lookDirection = new Vector3();
                // Each marker's forward is turned along its position minus the next marker's,
                // pointing back toward the start of the trail; the last marker reuses the previous
                // lookDirection.
                for (int i = 0; i < LineMarkerObjects.Count; i++)
                {
                    if (i != LineMarkerObjects.Count - 1)
                    {
                        lookDirection = LineMarkerObjects[i].transform.position - LineMarkerObjects[i + 1].transform.position;
                    }
                    LineMarkerObjects[i].transform.rotation = Quaternion.LookRotation(lookDirection);
                }
                if(LineMarkerObjects.Count > 0)
                {
                    _playerCreature.ReceiveLineMarkers(LineMarkerObjects);
                }
                // inputPoints is emptied at once, but the markers stay until ClearLineMarkers has
                // waited out its delay.
                inputPoints.Clear();
                new Job(ClearLineMarkers(), true);
            }
        }
    }

    /// <summary>
    /// Waits lineMarkersResetTime seconds of scaled time, so slow motion lengthens the wait, then
    /// despawns every marker and empties the shared list.
    /// </summary>
    IEnumerator ClearLineMarkers()
    {
        float timer = 0;
        while(timer < lineMarkersResetTime)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        for(int i = 0; i < LineMarkerObjects.Count; i++)
        {
            TrashMan.despawn(LineMarkerObjects[i]);
        }
        LineMarkerObjects.Clear();
    }

    /// <summary>
    /// Switches the camera that rays are cast from; DisableTrailerCameraInput restores the battle
    /// camera.
    /// </summary>
    public void EnableTrailerCameraInput(Camera camIn)
    {
        _currentCamera = camIn;
    }

    public void DisableTrailerCameraInput()
    {
        _currentCamera = _battleCamera.GetComponent<Camera>();
    }
    #endregion

    public void OnDisable()
    {
        // Kills whichever state Jobs exist so that no polling coroutine keeps running while
        // disabled; the state field itself is left unchanged.
        if(noInput != null)
        {
            noInput.kill();
        }

        if(inputStart != null)
        {
            inputStart.kill();
        }

        if (dragging != null)
        {
            dragging.kill();
        }

    }
}
