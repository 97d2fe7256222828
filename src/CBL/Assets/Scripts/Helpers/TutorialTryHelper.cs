/*
 * Prepares a scene for either the tutorial or a try-before-you-buy match. It first makes sure a
 * CBLManager exists, creating one from a prefab if none is found. It then activates one of two
 * arena controllers based on the manager's match type, or always the tutorial one when
 * testTutorial is set. Finally it turns off its own camera and audio listener.
 */
using UnityEngine;

public class TutorialTryHelper : MonoBehaviour {

    public GameObject cblManagerPrefab;
    public GameObject arenaControllerTutorial;
    public GameObject arenaControllerTryBeforeYouBuy;

    public bool testTutorial;
    // Use this for initialization
    void Start ()
    {
        CBLManager cblManager = FindObjectOfType<CBLManager>();
        if (cblManager == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("CBL Manager Missing, creating Cbl manager from prefab");
            }
            cblManager = ((GameObject)Instantiate(cblManagerPrefab)).GetComponent<CBLManager>();
        }

        if (testTutorial == false)
        {
            if (cblManager.matchInfo.matchType == MatchType.TryBeforeYouBuy)
            {
                arenaControllerTryBeforeYouBuy.SetActive(true);
            }
            else
            {
                arenaControllerTutorial.SetActive(true);
            }
        }
        else
        {
            arenaControllerTutorial.SetActive(true);
        }
        GetComponent<AudioListener>().enabled = false;
        GetComponent<Camera>().enabled = false;
    }
	
}
