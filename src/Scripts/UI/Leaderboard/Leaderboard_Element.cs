/*
 * Serializable references to one leaderboard row's background, position, name and points UI.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct LeaderboardElement
{
    public Image bg;
    public Text position;
    public Text name;
    public Text points;
}
