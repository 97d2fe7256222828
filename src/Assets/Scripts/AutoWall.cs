/*
 * Holds a list of premade wall presets set in the Inspector.
 */
using UnityEngine;

public class AutoWall : MonoBehaviour
{
    public PremadeWall[] wallPresets;
}
