// The skills that the CBLManager's prefab held in SkillDatabase.skillContainers: one container a skill index, holding one Skill
// whose skillID is that index, with its cast and hit effect prefabs, all under the inactive prefab holder; and the skill set
// templates of its inspector. Slot 0 is empty and slot 1 is the dash (Creature.LoadCreatureFromCreatureInfo); 2-8 are slots
// the game never filled (not implemented, no effects). From slot 9 come eight skills a medium, one of each type, in the
// order CreatureNewCreature hands out starter skills (melee, projectile, area of effect, shield, wall, evade, buff, debuff),
// named after Trans_Skills' rows: 73 slots as the purchase database prices them, CustomisationTutorial's starter skills
// (13, 20, 31, 39, 43, 56, 58, 70) falling in their mediums. Numbers are sized to the arena's few units.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SkillPrefabs
{
    public const int FirstMediumSkill = 9;
    static readonly SkillMedium[] slotOrder = { SkillMedium.Melee, SkillMedium.Projectile, SkillMedium.AreaOfEffect, SkillMedium.Shield,
        SkillMedium.Wall, SkillMedium.Evade, SkillMedium.Buff, SkillMedium.Debuff };
    static readonly SkillMedium[] nameOrder = { SkillMedium.Melee, SkillMedium.Projectile, SkillMedium.AreaOfEffect, SkillMedium.Wall,
        SkillMedium.Shield, SkillMedium.Evade, SkillMedium.Buff, SkillMedium.Debuff };
    static readonly SkillEffectType[] types = { SkillEffectType.Animal, SkillEffectType.Avian, SkillEffectType.Botanical, SkillEffectType.Electro,
        SkillEffectType.Hydro, SkillEffectType.Ice, SkillEffectType.Magma, SkillEffectType.Rock };
    static GameObject effects;

    public static void Build(SkillDatabase database)
    {
        GameObject holder = Scenes.Child("Skills", Scenes.Prefabs);
        effects = Scenes.Child("Skill Effects", Scenes.Prefabs);
        string[] names = Enum.GetNames(typeof(Google2u.Trans_Skills.rowIds)).Where(n => n.StartsWith("ID_SkillName")).Select(n => n.Substring(12)).ToArray();
        var skills = new List<Skill> { NewSkill(holder, 0, "", SkillMedium.None, SkillEffectType.None, false) };
        Skill dash = NewSkill(holder, 1, "Dash", SkillMedium.Dash, SkillEffectType.None, true);
        SkillEffectDashCast dashCast = Effect<SkillEffectDashCast>(dash, "Cast", 0.4f);
        dashCast.castingCreatureMovement = Move(1.2f, 5f);
        dashCast.castingCreatureExhaustedMovement = Move(0.5f, 2.5f);
        dash.hitSkillEffect = Effect<SkillEffectDashHit>(dash, "Hit", 0.3f).gameObject;
        dash.energyCost = 25;
        skills.Add(dash);
        while (skills.Count < FirstMediumSkill) skills.Add(NewSkill(holder, skills.Count, "", SkillMedium.None, SkillEffectType.None, false));
        foreach (SkillMedium medium in slotOrder)
            for (int t = 0; t < types.Length; t++)
            {
                Skill skill = NewSkill(holder, skills.Count, names[Array.IndexOf(nameOrder, medium) * types.Length + t], medium, types[t], true);
                Effects(skill, t);
                skills.Add(skill);
            }
        database.skillContainers = skills.Select(s => s.gameObject).ToArray();
        // GetSkillArrayFromTemplate never picks the last template (Random.Range's end is excluded); each names a medium once.
        database.templates = new[] {
            Template("Fighter", SkillMedium.Melee, SkillMedium.Projectile, SkillMedium.AreaOfEffect, SkillMedium.Shield),
            Template("Trickster", SkillMedium.Melee, SkillMedium.Projectile, SkillMedium.Wall, SkillMedium.Buff),
            Template("Spoiler", SkillMedium.Projectile, SkillMedium.Evade, SkillMedium.Debuff, SkillMedium.AreaOfEffect) };
    }

    static Skill NewSkill(GameObject holder, int id, string name, SkillMedium medium, SkillEffectType type, bool implemented)
    {
        Skill skill = Scenes.Child<Skill>("Skill " + id + (name.Length > 0 ? " " + name : ""), holder);
        skill.skillID = id;
        skill.skillName = name;
        if (Enum.IsDefined(typeof(Google2u.Trans_Skills.rowIds), "ID_SkillDescription" + name)) skill.skillDescriptionTranslationID = "ID_SkillDescription" + name;
        skill.medium = medium;
        skill.skillType = type;
        skill.implemented = implemented;
        skill.skillDuration = 0.3f;
        skill.skillCountdownTime = 3f;
        skill.deliveryMethod = SkillEffectDeliveryMethod.OnArrival;
        return skill;
    }

    static SkillSetTemplate Template(string name, params SkillMedium[] mediums)
    {
        return new SkillSetTemplate { templateName = name, mediums = new[] { SkillMedium.Dash }.Concat(mediums).ToArray() };
    }

    // The cast and hit prefabs of one skill, with the SkillEffect class its medium's state in Creature spawns.
    static void Effects(Skill skill, int t)
    {
        SkillEffectType type = skill.skillType;
        switch (skill.medium)
        {
            case SkillMedium.Melee:
                SkillEffectMeleeCast meleeCast = Effect<SkillEffectMeleeCast>(skill, "Cast", 0.6f);
                meleeCast.castingCreatureMovement = Move(1.2f, 5f);
                meleeCast.castingCreatureMovement.rotateTowardsOpponent = true;
                // Half the melee skills land at their cast animation's hit frame; the others when the creatures' colliders meet.
                meleeCast.customMeleeCollision = t % 2 == 0;
                meleeCast.customMeleeOffset = 0.3f;
                if (meleeCast.customMeleeCollision) Scenes.Animate(meleeCast.gameObject, ">Melee", "Melee:0.6", "Melee@0.25=ApplyCustomCollision");
                Damage(Effect<SkillEffectMeleeHit>(skill, "Hit", 0.5f), type, 15f, 0.6f);
                skill.cooldown = 2f;
                break;
            case SkillMedium.Projectile:
                Effect<SkillEffectProjectileCast>(skill, "Cast", 0.3f);
                SkillEffectProjectileHit projectile = Effect<SkillEffectProjectileHit>(skill, "Hit", 3f);
                projectile.speed = 6f;
                projectile.range = 6f;
                projectile.particleHangAroundTime = 0.3f;
                Damage(projectile, type, 10f, 0.4f);
                Trigger<SphereCollider>(projectile.gameObject).radius = 0.1f;
                projectile.gameObject.AddComponent<Rigidbody>();
                skill.cooldown = 2.5f;
                break;
            case SkillMedium.AreaOfEffect:
                Effect<SkillEffectAoe>(skill, "Cast", 1f);
                SkillEffectAoe aoe = Effect<SkillEffectAoe>(skill, "Hit", 1f);
                aoe.effectDelay = 0.3f;
                aoe.particleHangAroundTime = 0.3f;
                Damage(aoe, type, 12f, 0.6f);
                SkillEffectAoeObject area = Scenes.Child<SkillEffectAoeObject>("Area", aoe.gameObject);
                Trigger<SphereCollider>(area.gameObject).radius = 0.5f;
                area.GetComponent<Collider>().enabled = false;
                area.navMeshObstacle = Scenes.Child("NavMesh Obstacle", area.gameObject);
                area.navMeshObstacle.SetActive(false);
                aoe.skillEffectObjects.Add(area);
                skill.activationMethod = SkillActivationMethod.Pinpoint;
                skill.cooldown = 4f;
                break;
            case SkillMedium.Shield:
                SkillEffectShield shield = Effect<SkillEffectShield>(skill, "Cast", 4f);
                shield.parentOnCast = true;
                shield.particleHangAroundTime = 0.2f;
                shield.castingCreatureProperties = new[] { Property(type, SkillEffectAttribute.DefencePower, 50f, 4f) };
                GameObject dome = Scenes.Child("Shield", shield.gameObject);
                dome.tag = "Projectile Collider";
                Trigger<SphereCollider>(dome).radius = 0.35f;
                dome.GetComponent<Collider>().enabled = false;
                Effect<SkillEffectShield>(skill, "Hit", 4f);
                skill.cooldown = 6f;
                break;
            case SkillMedium.Wall:
                Effect<SkillEffectWall>(skill, "Cast", 4f);
                SkillEffectWall wall = Effect<SkillEffectWall>(skill, "Hit", 4f);
                wall.wallType = type;
                wall.particleHangAroundTime = 0.2f;
                wall.initialSpawnTime = 0.05f;
                wall.sequentialSpawn = true;
                wall.wallGapDistance = 0.3f;
                wall.wallSpacing = 30;
                wall.skillEffectWallObjects = new SkillEffectWallObject[5];
                for (int i = 0; i < 5; i++)
                {
                    wall.skillEffectWallObjects[i] = Scenes.Child<SkillEffectWallObject>("Wall Object " + i, wall.gameObject);
                    GameObject segment = Scenes.Child("Segment", wall.skillEffectWallObjects[i].gameObject);
                    segment.tag = "WallSegment";
                    Trigger<BoxCollider>(segment).size = new Vector3(0.3f, 0.5f, 0.1f);
                }
                // The player's auto wall reads the skill's presets (PlayerCreature.PrepareSkill), the creature's the effect's (Creature.Walling).
                WallPresets(wall.gameObject);
                WallPresets(skill.gameObject);
                skill.cooldown = 6f;
                break;
            case SkillMedium.Evade:
                SkillEffectEvadeCast evade = Effect<SkillEffectEvadeCast>(skill, "Cast", 1.2f);
                evade.evadeType = SkillEffectEvadeCast.EvadeType.Jump;
                evade.evadeSpeed = 4f;
                evade.evadeAcceleration = 20f;
                evade.evadeDuration = 1f;
                evade.evadeCreatureAnimationTime = 0.2f;
                Effect<SkillEffectEvadeHit>(skill, "Hit", 0.4f).evadeCreatureAnimationTime = 0.2f;
                // The player's creature evades to a point it is given (PlayerCreature.PrepareSkill leaves auto evades alone).
                skill.activationMethod = SkillActivationMethod.Pinpoint;
                skill.cooldown = 4f;
                break;
            case SkillMedium.Buff:
                SkillEffectBuff buff = Effect<SkillEffectBuff>(skill, "Cast", 4f);
                buff.buffEffect = (BuffEffect)Enum.Parse(typeof(BuffEffect), skill.skillName, true);
                buff.parentOnCast = true;
                buff.castingCreatureProperties = new[] { Buff(buff.buffEffect, type) };
                Damage(buff, type, 8f, 0.5f);
                // The parts SkillEffectBuff's routines look up by name.
                Scenes.Child<ParticleSystem>("Sprint Lines", buff.gameObject);
                foreach (string part in new[] { "Battery", "Hit Sparks", "Heat Excrete" }) Scenes.Child(part, buff.gameObject).SetActive(false);
                GameObject pool = Scenes.Child("HeatExcretePool", buff.gameObject);
                pool.AddComponent<HeatExcreteHelper>();
                Trigger<SphereCollider>(pool).radius = 0.5f;
                pool.SetActive(false);
                skill.hitSkillEffect = Effect<SkillEffectBuff>(skill, "Hit", 4f).gameObject;
                skill.cooldown = 8f;
                break;
            case SkillMedium.Debuff:
                SkillEffectDebuff debuff = Effect<SkillEffectDebuff>(skill, "Cast", 3f);
                debuff.debuffEffect = (DebuffEffect)Enum.Parse(typeof(DebuffEffect), skill.skillName, true);
                debuff.targetCreatureProperties = new[] { Debuff(debuff.debuffEffect, type) };
                debuff.targetCreatureMovement = Move(0.3f, 4f);
                Effect<SkillEffectDebuff>(skill, "Hit", 3f);
                skill.cooldown = 8f;
                break;
        }
    }

    // Cast prefabs are named "<skill> Cast", hit prefabs "<skill> Hit"; the skill holds each as the part says.
    static T Effect<T>(Skill skill, string part, float duration) where T : SkillEffect
    {
        T effect = Scenes.Child<T>(skill.skillName + " " + part, effects);
        effect.effectDuration = duration;
        effect.maxSceneInstances = 2;
        if (part == "Cast") skill.castSkillEffect = effect.gameObject;
        else skill.hitSkillEffect = effect.gameObject;
        return effect;
    }

    static T Trigger<T>(GameObject go) where T : Collider
    {
        T collider = go.AddComponent<T>();
        collider.isTrigger = true;
        return collider;
    }

    static CreatureMovement Move(float distance, float speed)
    {
        return new CreatureMovement { tweenTime = 0.3f, distance = distance, startSpeed = speed, endSpeed = speed, startAcceleration = 50f, endAcceleration = 50f };
    }

    static SkillEffectProperty Property(SkillEffectType type, SkillEffectAttribute attribute, float amount, float duration)
    {
        var property = new SkillEffectProperty { skillEffectType = type, attribute = attribute, duration = duration };
        if (attribute == SkillEffectAttribute.Energy) property.energy = amount;
        else property.percentageChange = amount;
        return property;
    }

    static void Damage(SkillEffect effect, SkillEffectType type, float energy, float knockback)
    {
        effect.targetCreatureProperties = new[] { Property(type, SkillEffectAttribute.Energy, -energy, 0f) };
        effect.targetCreatureMovement = Move(knockback, 4f);
    }

    static SkillEffectProperty Buff(BuffEffect effect, SkillEffectType type)
    {
        switch (effect)
        {
            case BuffEffect.Sprint: return Property(type, SkillEffectAttribute.MovementSpeed, 40f, 4f);
            case BuffEffect.Swift: return Property(type, SkillEffectAttribute.AgilityRate, 50f, 4f);
            case BuffEffect.FlowerPower: return Property(type, SkillEffectAttribute.AttackPower, 30f, 4f);
            case BuffEffect.Recharge: return Property(type, SkillEffectAttribute.Energy, 5f, 3f);
            case BuffEffect.CleansingWater: return Property(type, SkillEffectAttribute.Energy, 5f, 0f);
            default: return Property(type, SkillEffectAttribute.DefencePower, 20f, 4f);
        }
    }

    static SkillEffectProperty Debuff(DebuffEffect effect, SkillEffectType type)
    {
        switch (effect)
        {
            case DebuffEffect.Growl: return Property(type, SkillEffectAttribute.AttackPower, -30f, 4f);
            case DebuffEffect.Blackout: return Property(type, SkillEffectAttribute.Silence, 0f, 2f);
            case DebuffEffect.Drainage: return Property(type, SkillEffectAttribute.Energy, -3f, 0f);
            case DebuffEffect.HeatStroke: return Property(type, SkillEffectAttribute.Energy, -5f, 0f);
            case DebuffEffect.TreeHugger: case DebuffEffect.Freeze: return Property(type, SkillEffectAttribute.MovementSpeed, -40f, 3f);
            default: return Property(type, SkillEffectAttribute.AgilityRate, -40f, 3f);
        }
    }

    // Two preset lines of five points across the wall's forward: a straight one and a bowed one.
    static void WallPresets(GameObject go)
    {
        AutoWall auto = go.AddComponent<AutoWall>();
        auto.wallPresets = new PremadeWall[2];
        for (int p = 0; p < 2; p++)
        {
            // PremadeWall has only a copy constructor; Unity's serializer makes one without it, as this does.
            auto.wallPresets[p] = (PremadeWall)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(PremadeWall));
            auto.wallPresets[p].wallPoints = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject point = Scenes.Child("Wall Point " + p + " " + i, go);
                point.transform.localPosition = new Vector3((i - 2) * 0.3f, 0f, p * Mathf.Abs(i - 2) * -0.1f);
                auto.wallPresets[p].wallPoints[i] = point;
            }
        }
    }
}
