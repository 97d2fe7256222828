/*
 * Holds an opponent's private profile fields, which Unity serializes through SerializeField.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The XML root element is named PlayerInfo, not NPCInfo.
/// </summary>
[XmlRoot("PlayerInfo", Namespace = "Quadanor.Core.Battle", IsNullable = false)]
public class NPCInfo : MonoBehaviour {
    [SerializeField]
    private string playerName;

    [SerializeField]
    private int intelligence;   // 0 - 10
    [SerializeField]
    private int aggression; // 0 - 10
    [SerializeField]
    private int profilePicID;
    [SerializeField]
    private CreatureInfo[] creatures;
}
