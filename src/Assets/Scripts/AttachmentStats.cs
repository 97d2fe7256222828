/*
 * Copies an attachment's stat boosts from a stat boost table into the battle stats of the
 * Attachment component on the same GameObject. It also returns that attachment's UI description
 * strings from the same table. The row key comes from the GameObject name, but the two lookups
 * build it differently: the stat lookup drops the last seven characters of the name, while the
 * description lookup uses the full name.
 */
using UnityEngine;

public class AttachmentStats : MonoBehaviour
{
    public void PopulateStatsFromDatabase(Google2u.Attachment_StatBoosts statsDatabase)
    {
        // The row key is the object's name without its last seven characters, so a 12-character
        // name keeps its first five. A name shorter than seven characters makes Substring throw.
        string statsDataIndex = gameObject.name;
        statsDataIndex = statsDataIndex.Substring(0, statsDataIndex.Length - 7);

        Attachment attachment = GetComponent<Attachment>();
        // Each stat fetches the same row again. Only these seven fields are written, so the levels
        // and camouflage keep whatever values they already hold.
        attachment.battleStats.energy = statsDatabase.GetRow(statsDataIndex)._energyBoost;
        attachment.battleStats.attackPower = statsDatabase.GetRow(statsDataIndex)._attackPowerBoost;
        attachment.battleStats.defencePower = statsDatabase.GetRow(statsDataIndex)._defencePowerBoost;
        attachment.battleStats.movementSpeed = statsDatabase.GetRow(statsDataIndex)._speedBoost;
        attachment.battleStats.movementAcceleration = statsDatabase.GetRow(statsDataIndex)._accelerationBoost;
        attachment.battleStats.agilityRate = statsDatabase.GetRow(statsDataIndex)._agiltyRateBoost;
        attachment.battleStats.cooldownRate = statsDatabase.GetRow(statsDataIndex)._cooldownRateBoost;
    }
    /// <summary>
    /// Zeroes every level and stat field on the given attachment, including the levels and
    /// camouflage that PopulateStatsFromDatabase leaves alone.
    /// </summary>
    private void ClearBattleStats(Attachment attachment)
    {
        attachment.battleStats.energyLevel = 0;
        attachment.battleStats.energy = 0;
        attachment.battleStats.attackLevel = 0;
        attachment.battleStats.attackPower = 0;
        attachment.battleStats.defenceLevel = 0;
        attachment.battleStats.defencePower = 0;
        attachment.battleStats.speedAndAccelerationLevel = 0;
        attachment.battleStats.movementSpeed = 0;
        attachment.battleStats.movementAcceleration = 0;
        attachment.battleStats.camouflagePercentage = 0;
        attachment.battleStats.agilityRate = 0;
        attachment.battleStats.cooldownRate = 0;
    }
    public string GetStatText(Google2u.Attachment_StatBoosts statsDatabase, int descriptionNumber)
    {
        // Unlike the stat lookup, this one uses the full object name as the row key. Only 1 and 2
        // select a description; any other number returns the fixed error text.
        if (descriptionNumber == 1)
        {
            return statsDatabase.GetRow(gameObject.name)._UI_Description_1;
        }
        else if (descriptionNumber == 2)
        {
            return statsDatabase.GetRow(gameObject.name)._UI_Description_2;
        }

        return "Description Error";
    }
}
