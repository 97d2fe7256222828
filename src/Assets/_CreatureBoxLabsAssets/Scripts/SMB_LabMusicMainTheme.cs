using UnityEngine;

public class SMB_LabMusicMainTheme : StateMachineBehaviour
{
    /// <summary>
    /// State machine behaviours cannot hold scene references from the inspector, so the manager is
    /// found once and cached.
    /// </summary>
    private CBLManager _cblManager;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_cblManager == null)
        {
            _cblManager = FindObjectOfType<CBLManager>();
        }

        _cblManager.audioController.StateEnterMainTheme();
    }
}
