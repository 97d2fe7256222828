using System;

// What the plinth a creature stands on does to it: multipliers (1 = no change), the energy it drains
// and the camouflage it gives
[Serializable]
public class PlinthEffects
{
    public float attackPower = 1f;
    public float defencePower = 1f;
    /// <summary>
    /// Energy and camouflage default to zero, so an unset effect drains and hides nothing.
    /// </summary>
    public float energy;
    public float movementSpeed = 1f;
    public float movementAcceleration = 1f;
    public float agilityRate = 1f;
    public float cooldownRate = 1f;
    public float camouflagePercentage;
}
