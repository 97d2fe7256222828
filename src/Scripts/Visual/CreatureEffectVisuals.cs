/*
 * Drives the particle effects that show status effects on a creature. Each effect has a bool
 * property whose setter records the state and plays or stops its particle system. StartEffect and
 * RemoveVisualEffect map a CreatureEffectVisual value onto these setters. Removal is skipped while
 * another active skill effect property on the parent Creature still uses the same visual. Swimming
 * also runs a per-frame job that follows the creature's moving and idle states, and magma burning
 * stops after a one-second delay.
 */
using System.Collections;
using UnityEngine;

public class CreatureEffectVisuals : MonoBehaviour
{
    /// <summary>
    /// Set in Awake from the parent object; read by the removal check and the swimming loop.
    /// </summary>
    private Creature _creature;

    public ParticleSystem magmaBurningEffect;
    public ParticleSystem electroFryingEffect;
    public ParticleSystem freezingEffect;
    public ParticleSystem attackPlusEffect;
    public ParticleSystem attackMinusEffect;
    public ParticleSystem defencePlusEffect;
    public ParticleSystem defenceMinusEffect;
    public ParticleSystem swimmingEffect;
    public ParticleSystem silencedEffect;
    public ParticleSystem confusedEffect;
    public ParticleSystem avianHoppingEffect;

    /// <summary>
    /// Handle to the running swimming loop, kept so that loop can be killed when swimming is turned
    /// off or restarted.
    /// </summary>
    private Job _manageSwimmingEffect;

    public void Awake()
    {
        // This object must be a child of a Creature, or later removal checks and the swimming loop
        // have no creature to read.
        _creature = transform.parent.GetComponent<Creature>();
    }

    #region Burning

    private bool _magmaBurning;

    public bool MagmaBurning
    {
        get { return _magmaBurning; }
        set
        {
            _magmaBurning = value;
            // This is the only setter that tolerates an unassigned particle system; the other
            // setters call Play or Stop directly.
            if (magmaBurningEffect)
            {
                if (_magmaBurning)
                    magmaBurningEffect.Play();
                else
                    StartCoroutine(StopMagmaBurning());
            }
        }
    }

    #endregion

    #region ElectroFry

    private bool _electroFrying;

    public bool ElectroFrying
    {
        get { return _electroFrying; }
        set
        {
            _electroFrying = value;
            if (_electroFrying)
                electroFryingEffect.Play();
            else
                electroFryingEffect.Stop();
        }
    }

    #endregion

    #region Freezing

    private bool _freezing;

    public bool Freezing
    {
        get { return _freezing; }
        set
        {
            _freezing = value;
            if (_freezing)
                freezingEffect.Play();
            else
                freezingEffect.Stop();
        }
    }

    #endregion

    #region AttackPlus

    private bool _attackPlus;

    public bool AttackPlus
    {
        get { return _attackPlus; }
        set
        {
            _attackPlus = value;
            if (_attackPlus)
                attackPlusEffect.Play();
            else
                attackPlusEffect.Stop();
        }
    }

    #endregion

    #region AttackMinus

    private bool _attackMinus;

    public bool AttackMinus
    {
        get { return _attackMinus; }
        set
        {
            _attackMinus = value;
            if (_attackMinus)
                attackMinusEffect.Play();
            else
                attackMinusEffect.Stop();
        }
    }

    #endregion

    #region DefencePlus

    private bool _defencePlus;

    public bool DefencePlus
    {
        get { return _defencePlus; }
        set
        {
            _defencePlus = value;
            if (_defencePlus)
                defencePlusEffect.Play();
            else
                defencePlusEffect.Stop();
        }
    }

    #endregion

    #region DefenceMinus

    private bool _defenceMinus;

    public bool DefenceMinus
    {
        get { return _defenceMinus; }
        set
        {
            _defenceMinus = value;
            if (_defenceMinus)
                defenceMinusEffect.Play();
            else
                defenceMinusEffect.Stop();
        }
    }

    #endregion

    #region Swimming

    private bool _swimming;

    public bool Swimming
    {
        get { return _swimming; }
        set
        {
            _swimming = value;
            if (_swimming)
            {
                swimmingEffect.Play();
                // Any earlier loop is killed before a new one starts, so setting Swimming to true
                // twice still leaves only one loop running.
                if (_manageSwimmingEffect != null)
                    _manageSwimmingEffect.kill();
                _manageSwimmingEffect = new Job(ManageSwimmingEffect(), true);
            }
            else
            {
                // Killing the job as well as stopping the particles keeps the loop from playing
                // them again on the next Moving frame.
                swimmingEffect.Stop();
                if (_manageSwimmingEffect != null)
                    _manageSwimmingEffect.kill();
            }
        }
    }

    /// <summary>
    /// Runs once per frame until its job is killed. Moving with stopped particles restarts them,
    /// and Idle with playing particles stops them. Any other creature state leaves the particles as
    /// they are, so swimming visuals show only while the creature moves.
    /// </summary>
    private IEnumerator ManageSwimmingEffect()
    {
        while (true)
        {
            if (_creature.creatureState == Creature.CreatureState.Moving && swimmingEffect.isStopped)
                swimmingEffect.Play();

            if (_creature.creatureState == Creature.CreatureState.Idle && swimmingEffect.isPlaying)
                swimmingEffect.Stop();
            yield return null;
        }
    }

    #endregion

    #region Silenced

    private bool _silenced;

    public bool Silenced
    {
        get { return _silenced; }
        set
        {
            _silenced = value;
            if (_silenced)
                silencedEffect.Play();
            else
                silencedEffect.Stop();
        }
    }

    #endregion

    #region Confused

    private bool _confused;

    public bool Confused
    {
        get { return _confused; }
        set
        {
            _confused = value;
            if (_confused)
                confusedEffect.Play();
            else
                confusedEffect.Stop();
        }
    }

    #endregion

    #region AvianHopping

    public void StartAvianHopping(float rotation)
    {
        // GetComponentsInChildren includes the system on avianHoppingEffect itself, so the root
        // and every nested system get the same start rotation before playback.
        var particleSystems = avianHoppingEffect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].startRotation = rotation;
        }
        AvianHopping = true;
    }

    private bool _avianHoping;

    public bool AvianHopping
    {
        get { return _avianHoping; }
        set
        {
            _avianHoping = value;
            if (_avianHoping)
                avianHoppingEffect.Play();
            else
                avianHoppingEffect.Stop();
        }
    }

    #endregion

    /// <summary>
    /// Sets the matching property to true, which plays its particles again even if the effect is
    /// already on. Values without a case do nothing.
    /// </summary>
    public void StartEffect(CreatureEffectVisual creatureEffectVisual)
    {
        switch (creatureEffectVisual)
        {
            case CreatureEffectVisual.MagmaBurning:
                MagmaBurning = true;
                break;
            case CreatureEffectVisual.ElectroFrying:
                ElectroFrying = true;
                break;
            case CreatureEffectVisual.Freezing:
                Freezing = true;
                break;
            case CreatureEffectVisual.AttackPlus:
                AttackPlus = true;
                break;
            case CreatureEffectVisual.AttackMinus:
                AttackMinus = true;
                break;
            case CreatureEffectVisual.DefencePlus:
                DefencePlus = true;
                break;
            case CreatureEffectVisual.DefenceMinus:
                DefenceMinus = true;
                break;
            case CreatureEffectVisual.Swimming:
                Swimming = true;
                break;
            case CreatureEffectVisual.Silenced:
                Silenced = true;
                break;
            case CreatureEffectVisual.Confused:
                Confused = true;
                break;
            case CreatureEffectVisual.AvianHopping:
                AvianHopping = true;
                break;
        }
    }

    /// <summary>
    /// A visual is cleared only when CheckIfOtherPropertiesAreActive finds no other active property
    /// that uses it, so two skills sharing one visual keep it shown until both are gone.
    /// </summary>
    public void RemoveVisualEffect(CreatureEffectVisual creatureEffectVisual)
    {
        switch (creatureEffectVisual)
        {
            case CreatureEffectVisual.MagmaBurning:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    MagmaBurning = false;
                break;
            case CreatureEffectVisual.ElectroFrying:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    ElectroFrying = false;
                break;
            case CreatureEffectVisual.Freezing:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    Freezing = false;
                break;
            case CreatureEffectVisual.AttackPlus:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    AttackPlus = false;
                break;
            case CreatureEffectVisual.AttackMinus:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    AttackMinus = false;
                break;
            case CreatureEffectVisual.DefencePlus:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    DefencePlus = false;
                break;
            case CreatureEffectVisual.DefenceMinus:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    DefenceMinus = false;
                break;
            case CreatureEffectVisual.Swimming:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    Swimming = false;
                break;
            case CreatureEffectVisual.Silenced:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    Silenced = false;
                break;
            case CreatureEffectVisual.Confused:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    Confused = false;
                break;
            case CreatureEffectVisual.AvianHopping:
                if (!CheckIfOtherPropertiesAreActive(creatureEffectVisual))
                    AvianHopping = false;
                break;
        }
    }

    /// <summary>
    /// Checks the parent creature's activeSkillEffectProperties from the first entry up to, but not
    /// including, the last one. Example: with Count 3 it compares indices 0 and 1. With Count 0 or
    /// 1 the loop does not run and the result is false, so the visual is removed.
    /// </summary>
    private bool CheckIfOtherPropertiesAreActive(CreatureEffectVisual creatureEffectVisual)
    {
        for (int i = 0; i < _creature.activeSkillEffectProperties.Count - 1; i++)
        {
            if (_creature.activeSkillEffectProperties[i].creatureVisualEffect == creatureEffectVisual)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Delayed stop used only by the MagmaBurning setter; it calls Stop on the particle system
    /// directly, so it does not change _magmaBurning.
    /// </summary>
    private IEnumerator StopMagmaBurning()
    {
        yield return new WaitForSeconds(1);
        magmaBurningEffect.Stop();
    }

    /// <summary>
    /// Each property is reset only when its particle system is assigned, which skips the direct
    /// Play and Stop calls on unassigned systems. Magma still stops after its one-second delay, and
    /// clearing Swimming also kills its loop.
    /// </summary>
    public void StopAllEffects()
    {
        if (magmaBurningEffect != null)
            MagmaBurning = false;
        if (electroFryingEffect != null)
            ElectroFrying = false;
        if (freezingEffect != null)
            Freezing = false;
        if (attackPlusEffect != null)
            AttackPlus = false;
        if (attackMinusEffect != null)
            AttackMinus = false;
        if (defencePlusEffect != null)
            DefencePlus = false;
        if (defenceMinusEffect != null)
            DefenceMinus = false;
        if (swimmingEffect != null)
            Swimming = false;
        if (silencedEffect != null)
            Silenced = false;
        if (confusedEffect != null)
            Confused = false;
        if (avianHoppingEffect != null)
            AvianHopping = false;
    }
}
