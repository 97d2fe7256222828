/*
 * Serializable toast slot: preset, in-use flag, target position, player flag.
 */
using UnityEngine;

[System.Serializable]
public class ToastInfo
{
    public ToastPreset toastPreset;

    public bool inUse;
    public Vector3 targetPos;
    public bool playerToast;
}
