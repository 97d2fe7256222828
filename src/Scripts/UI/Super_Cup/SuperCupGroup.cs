/*
 * Serializable UI text columns for a group table: teams, points, played, won and lost.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public struct SuperCupGroup
{
    public List<Text> teams;
    public List<Text> points;
    public List<Text> played;
    public List<Text> won;
    public List<Text> lost;
}
