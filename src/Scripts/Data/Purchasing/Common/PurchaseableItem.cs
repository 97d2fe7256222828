/*
 * Purchasable item kinds: eight attachment slots, shapes, patterns, creatures, skills, upgrades
 * and arenas.
 */
using UnityEngine;

public enum PurchaseableType
{
    EyeAttachment, EarAttachment, NoseAttachment, MouthAttachment,
    ArmAttachment, LegAttachment, BackAttachment, TailAttachment,
    BaseShape, ShapePattern, Creature, Skill, Upgrade, Arena
}
