/*
 * Potion building blocks: an effect kind paired with an integer strength, and a separate set of
 * potion elements.
 */
using UnityEngine;

public enum PotionEffect
{
    Healing,
    Damage,
    Resistance,
    EnvironmentalResistance,
    Speed,
    Cooldown,
    Invisibility,
    Invincibility,
    LuckAim,
    LuckMiss
}

public struct PotionComponent
{
    public PotionEffect effect;
    /// <summary>
    /// Plain int with no range set here; a default PotionComponent is Healing at strength 0.
    /// </summary>
    public int strength;
}

public enum PotionElement
{
    Healium,
    Attacium,
    Armon,
    Hazmatium,
    Flashium,
    Hirogen,
    Cloakon,
    Starlfur,
    L50ab,
    L50ad
}
