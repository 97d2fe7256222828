/*
 * Only holds a public GameObject field, movementIndicatorMesh, with no behaviour.
 */
using UnityEngine;

public class PlayerMovementIcon : MonoBehaviour {
	public GameObject movementIndicatorMesh;
}
