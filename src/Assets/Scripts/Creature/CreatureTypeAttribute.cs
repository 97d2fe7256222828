using System;

// How much of a creature is of one element type; a creature's values sum to 1 (Creature.GetAttributes)
[Serializable]
public class CreatureTypeAttribute
{
    public SkillEffectType type;
    public float value;

    public CreatureTypeAttribute()
    {
    }

    public CreatureTypeAttribute(SkillEffectType type, float value)
    {
        this.type = type;
        this.value = value;
    }
}
