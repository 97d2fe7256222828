/*
 * Applies element-specific stat changes to creatures that stand inside this object's trigger. The
 * trigger only works between the round-start and round-end events. On entry it counts how many
 * plinths of this element the creature occupies and writes new multipliers into the creature's
 * plinthEffects. Only for the first such plinth does it also send a two-slot skill effect array,
 * and for Hydro or Magma it can lower the creature's base offset. On exit it decrements the count.
 * Once the count reaches zero, it resets plinthEffects, removes both slots and undoes the offset.
 * The two-slot array is built once in Start and reused for every creature.
 */
using System;
using UnityEngine;

public class Plinth : MonoBehaviour
{
    /// <summary>
    /// Element of this plinth. If it is set to Random, OnEnable replaces it, and Unity runs
    /// OnEnable before Start, so Start and every trigger see the resolved element.
    /// </summary>
    public SkillEffectType type;

    public bool ShowPlithEffects;

    /// <summary>
    /// When set, entering a Hydro plinth lowers the creature's maximum base offset by a share of it
    /// and leaving restores it. sinkOnMagma does the same for Magma with a smaller share.
    /// </summary>
    public bool sinkOnHydro;
    public bool sinkOnMagma;

    /// <summary>
    /// Rewritten on every entry; each carries one formula result into both plinthEffects and the
    /// slot's percentage change.
    /// </summary>
    private float _newEnergy;
    private float _newAttackPower;
    private float _newDefencePower;
    private float _newMovementSpeed;
    private float _newAccelerationSpeed;
    private float _newCamouflagePercentage;
    private float _newAgilityRate;
    private float _newCooldownRate;

    private Collider plinthCollider;

    /// <summary>
    /// Slot 0 and slot 1 are sent together to ReceiveSkillEffect and removed one at a time on exit.
    /// The same instances are shared by every creature that touches this plinth, so fields set in
    /// one case stay set.
    /// </summary>
    private SkillEffectProperty[] _skillEffectProperties = new SkillEffectProperty[2];

    void Start()
    {
        plinthCollider = GetComponent<Collider>();
        // Starts disabled so that no creature is affected until the round-start handler enables
        // it.
        plinthCollider.enabled = false;
        _skillEffectProperties[0] = new SkillEffectProperty();
        _skillEffectProperties[1] = new SkillEffectProperty();
        _skillEffectProperties[0].skillEffectPosition = new Vector3();
        _skillEffectProperties[1].skillEffectPosition = new Vector3();
        _skillEffectProperties[0].skillEffectType = type;
        _skillEffectProperties[1].skillEffectType = type;

        // Gives each element a distinct pair of ids based on its position in the enum: the value
        // at position c gets 2c and 2c+1, so position 3 gives 6 and 7. The counter advances for
        // every value, whether it matches or not.
        Array skillEffectTypeValues = Enum.GetValues(typeof(SkillEffectType));
        int i = 0;
        for (int c = 0; c < skillEffectTypeValues.Length; c++)
        {
            if (((int)skillEffectTypeValues.GetValue(c)) == (int)type)
            {
                _skillEffectProperties[0].IDhash = i;
                _skillEffectProperties[1].IDhash = i+1;
            } 
            i+=2;
        }
    }

    void OnEnable()
    {
        // The round events toggle the collider. OnDisable removes these handlers so a disabled
        // plinth is left alone.
        MatchController.onStartRound += MatchController_onStartRound;
        MatchController.onEndRound += MatchController_onEndRound;

        if (type == SkillEffectType.Random)
        {
            Array skillEffectTypeValues = Enum.GetValues(typeof(SkillEffectType));
            // The int overload of Range excludes its upper bound, so this picks a position from 1
            // to Length - 2 and never the first or last enum value. For example, ten values give
            // positions 1 to 8.
            type = (SkillEffectType)((int)skillEffectTypeValues.GetValue(UnityEngine.Random.Range(1, skillEffectTypeValues.Length - 1)));
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Creature"))
        {
            Creature creature = col.GetComponent<Creature>();
            if (creature != null)
            {
                // Counting comes first, so the checks below already include this plinth. A count
                // of 1 means this is the only plinth of its element the creature is in, and only
                // then is the skill effect sent. Further overlapping plinths only overwrite the
                // plinthEffects values.
                IncreasePlinthAmounts(creature);
                switch (type)
                {
                    case SkillEffectType.Animal:                        //Animal, Growl:       Attack

                        // The attribute value is added to a base, and the percentage is the
                        // distance from 1. For example, a returned 0.7 gives 1.2 and +20 percent.
                        _newAttackPower = 0.5f + creature.GetValueOfAttribute(type, 1f);
                        creature.plinthEffects.attackPower = _newAttackPower;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.AttackPower;
                        _skillEffectProperties[0].percentageChange = (_newAttackPower - 1f) * 100f;

                        if (creature.plinthAmounts.animal <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                        }

                        break;
                    case SkillEffectType.Hydro:                         //Hydro, Drown:     Movementspeed

                        _newMovementSpeed = 0.5f + creature.GetValueOfAttribute(type, 1f);
                        creature.plinthEffects.movementSpeed = _newMovementSpeed;
                        _skillEffectProperties[0].creatureVisualEffect = CreatureEffectVisual.Swimming;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.MovementSpeed;
                        _skillEffectProperties[0].percentageChange = (_newMovementSpeed - 1f) * 100f;
                        // Slot 1 carries no stat change here, but it is still sent and later
                        // removed along with slot 0.
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.Custom;
                        _skillEffectProperties[1].percentageChange = 0f;

                        if (creature.plinthAmounts.hydro <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);

                            if (sinkOnHydro)
                            {
                                // Takes 60 hundredths of the maximum offset, so 200 gives 120.
                                // RemovePlinthEffect runs the same formula with true, so the two
                                // calls pair up.
                                float offset = (creature.MaximumBaseOffset / 100) * 60;
                                creature.SetMaximumBaseOffSet(false,offset);
                            }
                        }

                        break;
                    case SkillEffectType.Avian:                         //Avian, Cyclone:      Agility/Movement

                        _newAgilityRate = 0.75f + creature.GetValueOfAttribute(type, 1.25f);
                        creature.plinthEffects.agilityRate = _newAgilityRate;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.AgilityRate;
                        _skillEffectProperties[0].percentageChange = (_newAgilityRate - 1f) * 100f;

                        _newMovementSpeed = 0.75f + creature.GetValueOfAttribute(type, 1f);
                        creature.plinthEffects.movementSpeed = _newMovementSpeed;
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.MovementSpeed;
                        _skillEffectProperties[1].percentageChange = (_newMovementSpeed - 1f) * 100f;

                        if (creature.plinthAmounts.avian <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                        }

                        break;
                    case SkillEffectType.Botanical:                     //Botanical, Assemble:    Camouflage/Defence

                        // Camouflage is reported as an absolute share rather than a change from 1,
                        // so a value of 0.3 is shown as 30 percent.
                        _newCamouflagePercentage = creature.GetValueOfAttribute(type, 1f);
                        creature.plinthEffects.camouflagePercentage = _newCamouflagePercentage;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.CamouflagePercentage;
                        _skillEffectProperties[0].percentageChange = (_newCamouflagePercentage) * 100f;

                        _newDefencePower = 0.5f + creature.GetValueOfAttribute(type, 0.5f);
                        creature.plinthEffects.defencePower = _newDefencePower;
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.DefencePower;
                        _skillEffectProperties[1].percentageChange = (_newDefencePower - 1f) * 100f;

                        if (creature.plinthAmounts.botanical <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                        }

                        break;
                    case SkillEffectType.Magma:                         //Magma, Ignite:       Attack/Energy

                        _newAttackPower = 1f + creature.GetValueOfAttribute(type, 0.25f);
                        creature.plinthEffects.attackPower = _newAttackPower;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.AttackPower;
                        _skillEffectProperties[0].percentageChange = (_newAttackPower - 1f) * 100f;

                        // Energy is an amount, not a multiplier: 5 minus the attribute value,
                        // stored negated on slot 1 with duration 999. For example, a returned 1
                        // gives 4 and a slot energy of -4.
                        _newEnergy = 5f - creature.GetValueOfAttribute(type, 4f);
                        creature.plinthEffects.energy = _newEnergy;
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.Energy; 
                        _skillEffectProperties[1].duration = 999f;
                        _skillEffectProperties[1].energy = -_newEnergy;
                        _skillEffectProperties[1].creatureVisualEffect = CreatureEffectVisual.MagmaBurning;

                        if (creature.plinthAmounts.magma <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                            if (sinkOnMagma)
                            {
                                // Uses 40 hundredths here, so 200 gives 80. RemovePlinthEffect
                                // restores it with the same formula.
                                float offset = (creature.MaximumBaseOffset/100) *40;
                                creature.SetMaximumBaseOffSet(false,offset);
                            }
                        }

                        break;
                    case SkillEffectType.Ice:                           //Ice, Freeze:         Slip

                        _newAccelerationSpeed = 0.25f + creature.GetValueOfAttribute(type, 1.5f);
                        creature.plinthEffects.movementAcceleration = _newAccelerationSpeed;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.MovementAcceleration;
                        _skillEffectProperties[0].percentageChange = (_newAccelerationSpeed - 1f) * 100f;
                        _skillEffectProperties[0].creatureVisualEffect = CreatureEffectVisual.Freezing;
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.Custom;
                        _skillEffectProperties[1].percentageChange = 0f;

                        if (creature.plinthAmounts.ice <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                        }

                        break;
                    case SkillEffectType.Rock:                          //Rock, Boulder:       Defence/Movement

                        _newDefencePower = 1f + creature.GetValueOfAttribute(type, 0.5f);
                        creature.plinthEffects.defencePower = _newDefencePower;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.DefencePower;
                        _skillEffectProperties[0].percentageChange = (_newDefencePower - 1f) * 100f;

                        _newMovementSpeed = 0.75f + creature.GetValueOfAttribute(type, 0.5f);
                        creature.plinthEffects.movementSpeed = _newMovementSpeed;
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.MovementSpeed;
                        _skillEffectProperties[1].percentageChange = (_newMovementSpeed - 1f) * 100f;

                        if (creature.plinthAmounts.rock <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                        }

                        break;
                    case SkillEffectType.Electro:                       //Electro, Shock:       Cooldown/Energy

                        _newCooldownRate = 1f + creature.GetValueOfAttribute(type, 0.5f);
                        creature.plinthEffects.cooldownRate = _newCooldownRate;
                        _skillEffectProperties[0].attribute = SkillEffectAttribute.CooldownRate;
                        _skillEffectProperties[0].percentageChange = (_newCooldownRate - 1f) * 100f;

                        // Follows the Magma pattern with a base of 3. For example, a returned 1
                        // gives 2 and a slot energy of -2.
                        _newEnergy = 3f - creature.GetValueOfAttribute(type, 4f);
                        creature.plinthEffects.energy = _newEnergy;                        
                        _skillEffectProperties[1].attribute = SkillEffectAttribute.Energy;
                        _skillEffectProperties[1].duration = 999f;
                        _skillEffectProperties[1].energy = -_newEnergy;
                        _skillEffectProperties[1].creatureVisualEffect = CreatureEffectVisual.ElectroFrying;

                        if (creature.plinthAmounts.electro <= 1)
                        {
                            creature.ReceiveSkillEffect(_skillEffectProperties, null);
                        }
                
                        break;
                    default:
                        break;
                }

                if (ShowPlithEffects)
                {
                    DebugPlinthEffectsOnCreature(creature);
                }
            }
        }
    }

    /// <summary>
    /// Counts overlaps per element on the creature, so entering and leaving several plinths of the
    /// same element stay balanced. None and unlisted types add nothing.
    /// </summary>
    void IncreasePlinthAmounts(Creature creature)
    {
        switch (type)
        {
            case SkillEffectType.None:
                break;
            case SkillEffectType.Animal:                
                creature.plinthAmounts.animal += 1;
                break;
            case SkillEffectType.Avian:              
                creature.plinthAmounts.avian += 1;
                break;
            case SkillEffectType.Botanical:
                creature.plinthAmounts.botanical += 1;
                break;
            case SkillEffectType.Electro:                       
                creature.plinthAmounts.electro += 1;
                break;
            case SkillEffectType.Hydro:                       
                creature.plinthAmounts.hydro += 1;
                break;
            case SkillEffectType.Ice:
                creature.plinthAmounts.ice += 1;
                break;
            case SkillEffectType.Magma:                         
                creature.plinthAmounts.magma += 1;
                break;
            case SkillEffectType.Rock:                         
                creature.plinthAmounts.rock += 1;
                break;
            case SkillEffectType.Random:
                creature.plinthAmounts.random += 1;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns true when the creature no longer stands on any plinth of this element, meaning its
    /// count is at or below zero. It also returns true for None and any unlisted type, where
    /// nothing was counted.
    /// </summary>
    bool DecreasePlinthAmounts(Creature creature)
    {

        switch (type)
        {
            case SkillEffectType.None:
                return true;
            case SkillEffectType.Animal:                
                creature.plinthAmounts.animal -= 1;
                if (creature.plinthAmounts.animal <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Avian:
                creature.plinthAmounts.avian -= 1;
                if (creature.plinthAmounts.avian <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Botanical:
                creature.plinthAmounts.botanical -= 1;
                if (creature.plinthAmounts.botanical <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Electro:                       
                creature.plinthAmounts.electro -= 1;
                if (creature.plinthAmounts.electro <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Hydro:                       
                creature.plinthAmounts.hydro -= 1;
                if (creature.plinthAmounts.hydro <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Ice:
                creature.plinthAmounts.ice -= 1;
                if (creature.plinthAmounts.ice <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Magma:                         
                creature.plinthAmounts.magma -= 1;
                if (creature.plinthAmounts.magma <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Rock:                         
                creature.plinthAmounts.rock -= 1;
                if (creature.plinthAmounts.rock <= 0)
                {
                    return true;
                }
                break;
            case SkillEffectType.Random:
                creature.plinthAmounts.random -= 1;
                if (creature.plinthAmounts.random <= 0)
                {
                    return true;
                }
                break;
            default:
                return true;
        }
        return false;
    }

    private static void DebugPlinthEffectsOnCreature(Creature creature)
    {
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Creature"))
        {
            Creature creature = col.GetComponent<Creature>();
            // Effects are only cleared when the last plinth of this element is left, so leaving
            // one of two overlapping plinths keeps them. The new PlinthEffects replaces every
            // field, not only this element's.
            if (DecreasePlinthAmounts(creature))
            {
                if (creature != null)
                {
                    creature.plinthEffects = new PlinthEffects();
                }

                RemovePlinthEffect(creature, 0);
                RemovePlinthEffect(creature, 1);
            }
        }       
    }

    /// <summary>
    /// The sink is undone only for the slot carrying the marker set on entry: Swimming on slot 0
    /// for Hydro and MagmaBurning on slot 1 for Magma. This restores the offset once per exit
    /// rather than once per slot.
    /// </summary>
    private void RemovePlinthEffect(Creature creature, int effectNumber)
    {
        if (type == SkillEffectType.Hydro && _skillEffectProperties[effectNumber].creatureVisualEffect == CreatureEffectVisual.Swimming)
        {
            if (sinkOnHydro)
            {
                float offset = (creature.MaximumBaseOffset / 100) * 60;
                creature.SetMaximumBaseOffSet(true,offset);
            }
        }
        if (type == SkillEffectType.Magma &&
            _skillEffectProperties[effectNumber].creatureVisualEffect == CreatureEffectVisual.MagmaBurning)
        {

            if (sinkOnMagma)
            {
                float offset = (creature.MaximumBaseOffset/100) *40;
                creature.SetMaximumBaseOffSet(true,offset);
            }
        }

        creature.RemoveSkillEffectProperty(_skillEffectProperties[effectNumber]);
    }

    /// <summary>
    /// Round start opens the plinth to entering creatures, and round end disables the collider
    /// again.
    /// </summary>
    void MatchController_onStartRound()
    {
        plinthCollider.enabled = true;
    }

    void MatchController_onEndRound()
    {
        plinthCollider.enabled = false;
    }

    void OnDisable()
    {
        MatchController.onStartRound -= MatchController_onStartRound;
        MatchController.onEndRound -= MatchController_onEndRound;
    }
}
