/*
 * Stores a creature's stat values, its per-stat levels and its career energy. The copy constructor
 * duplicates each field one by one, so a new field must be added there too, or copies will keep
 * its default.
 */
using System;

// A creature's battle stats (an attachment's are the boosts it adds). The defaults are a new
// creature's, at level 0 in every stat (see Creature.SetCreatureLevels)
[Serializable]
public class BattleStats
{
    public int level;
    public float energy = 100f;
    public float attackPower = 1f;
    public float defencePower = 1f;
    public float movementSpeed = 8f;
    public float movementAcceleration = 4f;
    public float agilityRate = 1f;
    public float cooldownRate = 1f;
    public float camouflagePercentage;

    public int attackLevel;
    public int defenceLevel;
    public int energyLevel;
    public int speedAndAccelerationLevel;

    /// <summary>
    /// Both start at 100, so a new creature begins with full career energy.
    /// </summary>
    public float careerEnergy = 100f;
    public float careerEnergyMax = 100f;

    public BattleStats()
    {
    }

    /// <summary>
    /// Copies all fifteen fields; each is a value type, so the copy shares no state with other.
    /// </summary>
    public BattleStats(BattleStats other)
    {
        level = other.level;
        energy = other.energy;
        attackPower = other.attackPower;
        defencePower = other.defencePower;
        movementSpeed = other.movementSpeed;
        movementAcceleration = other.movementAcceleration;
        agilityRate = other.agilityRate;
        cooldownRate = other.cooldownRate;
        camouflagePercentage = other.camouflagePercentage;
        attackLevel = other.attackLevel;
        defenceLevel = other.defenceLevel;
        energyLevel = other.energyLevel;
        speedAndAccelerationLevel = other.speedAndAccelerationLevel;
        careerEnergy = other.careerEnergy;
        careerEnergyMax = other.careerEnergyMax;
    }
}
