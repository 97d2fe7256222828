/*
 * Stores one float, legOffset, on a GameObject; the class holds no logic.
 */
using UnityEngine;

public class AttachmentLegHeight : MonoBehaviour 
{
	public float legOffset;
}
