/*
 * A one-time tutorial trigger. The first time a creature tagged "Creature" that also carries
 * PlayerCreatureTutorial enters, it hides the starting particle and advances the tutorial with no
 * delay. It then shows the exit particle and deactivates its own object 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class MovementTarget : MonoBehaviour {

	public GameplayTutorial gameplayTutorial;

	public GameObject startingParticle;
	public GameObject exitParticle;

	public bool entered;

    /// <summary>
    /// Cached so each run of EndEffect reuses the same 1.5 second wait instead of allocating a new
    /// one.
    /// </summary>
    WaitForSeconds _endWait = new WaitForSeconds (1.5f);
    void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("Creature"))
		{
            if (col.gameObject.GetComponent<PlayerCreatureTutorial>())
            {
                // Set before any other step, so a second creature collider entering during the 1.5
                // second fade cannot advance the tutorial twice.
                if (!entered)
                {
                    entered = true;
                    if (startingParticle != null)
                    {
                        startingParticle.SetActive(false);
                    }
                    gameplayTutorial.NextPanel(0f);
                    StartCoroutine(EndEffect());
                }
            }
		}
	}

	IEnumerator EndEffect()
	{
		if (exitParticle != null) {
			exitParticle.SetActive (true);
		}
		yield return _endWait;
		gameObject.SetActive (false);
	}
}
