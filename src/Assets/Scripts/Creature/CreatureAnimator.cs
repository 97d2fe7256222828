/*
 * Drives a creature's body Animator and up to three optional attachment Animators (arm, leg, tail)
 * from gameplay calls such as StartMove, StartMelee and StartDeath. Awake hashes every parameter
 * and state name once and caches the body Animator. FindAttachments must run after that, once the
 * customiser child holds its attachments; until then every attachment step is skipped. The body is
 * mostly steered through bool and float parameters, while attachments are switched straight to
 * named states with Play or CrossFade. Most Start methods set flags without clearing them, so
 * StartIdle, StartDeath, StartVictory and FinishEvade are where leftover flags get reset.
 */
using UnityEngine;
using Fabric;

public class CreatureAnimator : MonoBehaviour
{
    /// <summary>
    /// Body Animator on this same GameObject, fetched in Awake; every method dereferences it, so
    /// none may be called before Awake has run.
    /// </summary>
    private Animator _animator;
    /// <summary>
    /// Hashes of body parameter names used with SetBool and SetFloat; each name must match a
    /// parameter in the controller exactly for the calls to find it.
    /// </summary>
    private int _dashHash;
    private int _idleHash;
    private int _moveHash;
    private int _meleeHash;
    private int _projectileHash;
    private int _knockedBackHash;
    private int _creatureAnimMoveSpeedHash;
    private int _evadeStartHash;
    private int _evadeEndHash;
    private int _suckUpHash;
    private int _suckDownHash;
    /// <summary>
    /// Hashes of six body death state names that StartDeath plays directly: indices 0 to 2 form the
    /// on-the-spot set and 3 to 5 the other set.
    /// </summary>
    private int _creatureDeath00;
    private int _creatureDeath01;
    private int _creatureDeath02;
    private int _creatureDeath03;
    private int _creatureDeath04;
    private int _creatureDeath05;
    /// <summary>
    /// Hashes of attachment state names, passed to Play or CrossFade on the attachment Animators
    /// rather than set as parameters.
    /// </summary>
    private int _attachmentIdleBattleHash;
    private int _attachmentMoveHash;
    private int _attachmentDashHash;
    private int _attachmentMeleeHash;
    private int _attachmentKnockbackHash;
    private int _attachmentAOEHash;
    private int _attachmentProjectileHash;
    private int _attachmentVictoryHash;
    private int _attachmentLossHash;

    private GameObject _creatureCustomiser;
    /// <summary>
    /// Stays null until FindAttachments finds a child with the matching tag; every use tests it
    /// first, so a missing attachment is simply skipped.
    /// </summary>
    private Animator armAttachment;
    private Animator legAttachment;
    private Animator tailAttachment;

    private void Awake()
    {
        _idleHash = Animator.StringToHash("Idle");
        _dashHash = Animator.StringToHash("Dash");
        _moveHash = Animator.StringToHash("Move");
        _meleeHash = Animator.StringToHash("Melee");
        _projectileHash = Animator.StringToHash("Projectile");
        _knockedBackHash = Animator.StringToHash("KnockedBack");

        _creatureAnimMoveSpeedHash = Animator.StringToHash("CreatureMoveSpeed");
        _evadeStartHash = Animator.StringToHash("EvadeStart");
        _evadeEndHash = Animator.StringToHash("EvadeEnd");
        _suckUpHash = Animator.StringToHash("SuckingUp");
        _suckDownHash = Animator.StringToHash("Creature_Sucking_Down");

        _creatureDeath00 = Animator.StringToHash("Creature_Death00");
        _creatureDeath01 = Animator.StringToHash("Creature_Death01");
        _creatureDeath02 = Animator.StringToHash("Creature_Death02");
        _creatureDeath03 = Animator.StringToHash("Creature_Death03");
        _creatureDeath04 = Animator.StringToHash("Creature_Death04");
        _creatureDeath05 = Animator.StringToHash("Creature_Death05");

        _attachmentIdleBattleHash = Animator.StringToHash("Attachment_Idle");
        _attachmentMoveHash = Animator.StringToHash("Attachment_Move");
        _attachmentDashHash = Animator.StringToHash("Attachment_Dash");
        _attachmentMeleeHash = Animator.StringToHash("Attachment_Melee");
        _attachmentKnockbackHash = Animator.StringToHash("Attachment_Knockback");
        _attachmentAOEHash = Animator.StringToHash("Attachment_AOE");
        _attachmentProjectileHash = Animator.StringToHash("Attachment_Projectile");
        _attachmentVictoryHash = Animator.StringToHash("Attachment_Victory");
        _attachmentLossHash = Animator.StringToHash("Attachment_Loss");

        _animator = GetComponent<Animator>();
    }

    public void FindAttachments()
    {
        // transform.Find matches direct children by name and returns null when none matches, in
        // which case reading .gameObject throws.
        _creatureCustomiser = transform.Find("Creature Customiser").gameObject;

        // Only the customiser's direct children are visited. If two children share a tag, the
        // later one overwrites the earlier Animator, and a tagged child without an Animator stores
        // null.
        foreach (Transform attachment in _creatureCustomiser.transform)
        {
            if (attachment.gameObject.CompareTag("Attachment_Arm"))
            {
                armAttachment = attachment.gameObject.GetComponent<Animator>();
            }

            if (attachment.gameObject.CompareTag("Attachment_Leg"))
            {
                legAttachment = attachment.gameObject.GetComponent<Animator>();
            }

            if (attachment.gameObject.CompareTag("Attachment_Tail"))
            {
                tailAttachment = attachment.gameObject.GetComponent<Animator>();
            }
        }
    }

    public void StartIdle()
    {
        // Move is turned off before Idle is turned on, and each SetBool is skipped when the flag
        // already has that value.
        if (_animator.GetBool(_moveHash))
        {
            _animator.SetBool(_moveHash, false);
        }

        if (!_animator.GetBool(_idleHash))
        {
            _animator.SetBool(_idleHash, true);
        }

        // CrossFade's second argument is a fraction of the target state's length, so 0.5 blends
        // over half of Attachment_Idle; the tail joins here, unlike in most actions.
        if (armAttachment)
        {
            armAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }

        if (legAttachment)
        {
            legAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }

        if (tailAttachment)
        {
            tailAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }

        // All action flags are cleared so that none stays set from an earlier action; the
        // move-speed float is left as it was.
        _animator.SetBool(_knockedBackHash, false);
        _animator.SetBool(_dashHash, false);
        _animator.SetBool(_meleeHash, false);
        _animator.SetBool(_projectileHash, false);
        _animator.SetBool(_evadeStartHash, false);
        _animator.SetBool(_evadeEndHash, false);
        _animator.SetBool(_suckUpHash, false);
    }

    public void StartMove()
    {
        // The guard means calling this every frame while moving starts the attachment blends only
        // once, on the first call after Move was off; the tail is not switched.
        if (!_animator.GetBool(_moveHash))
        {
            _animator.SetBool(_idleHash, false);
            _animator.SetBool(_moveHash, true);

            if (legAttachment)
            {
                legAttachment.CrossFade(_attachmentMoveHash, 0.3f);
            }

            if (armAttachment)
            {
                armAttachment.CrossFade(_attachmentMoveHash, 0.3f);
            }
        }
    }

    public void UpdateMoveSpeed(float creatureSpeed)
    {
        // The same speed is mirrored to the arm and leg controllers; the tail never receives it.
        _animator.SetFloat(_creatureAnimMoveSpeedHash, creatureSpeed);

        if (armAttachment)
        {
            armAttachment.SetFloat(_creatureAnimMoveSpeedHash, creatureSpeed);    
        }

        if (legAttachment)
        {
            legAttachment.SetFloat(_creatureAnimMoveSpeedHash, creatureSpeed);
        }
    }

    public void StartDash(bool exhausted)
    {
        // The body Dash flag is set even when exhausted; only the attachment dash states are
        // skipped in that case.
        _animator.SetBool(_idleHash, false);
        _animator.SetBool(_dashHash, true);

        if (!exhausted)
        {
            if (armAttachment)
            {
                armAttachment.Play(_attachmentDashHash);
            }

            if (legAttachment)
            {
                legAttachment.Play(_attachmentDashHash);
            }
        }
    }

    public void StartMelee()
    {
        // Melee is set here but not cleared; StartIdle, StartDeath and StartVictory reset it.
        _animator.SetBool(_meleeHash, true);

        if (armAttachment)
        {
            armAttachment.Play(_attachmentMeleeHash);    
        }
    }

    public void StartProjectile()
    {
        _animator.SetBool(_projectileHash, true);

        if (armAttachment)
        {
            armAttachment.Play(_attachmentProjectileHash);
        }

        if (legAttachment)
        {
            legAttachment.Play(_attachmentProjectileHash);
        }
    }

    public void StartGettingKnockedBack()
    {
        _animator.SetBool(_idleHash, false);
        _animator.SetBool(_knockedBackHash, true);

        if (armAttachment)
        {
            armAttachment.Play(_attachmentKnockbackHash);
        }

        if (legAttachment)
        {
            legAttachment.Play(_attachmentKnockbackHash);
        }
    }

    public void StartEvade(string evadeName)
    {
        _animator.SetBool(_evadeStartHash, true);
        // The state name is built by concatenation, so evadeName "Roll" cross-fades to
        // "EvadeRollStart". The full sequence is StartEvade, then EndEvade, then FinishEvade,
        // which clears both evade flags.
        _animator.CrossFade("Evade" + evadeName + "Start", 0.2f);
    }

    public void EndEvade()
    {
        _animator.SetBool(_evadeEndHash, true);
    }

    public void FinishEvade()
    {
        _animator.SetBool(_evadeStartHash, false);
        _animator.SetBool(_evadeEndHash, false);
    }

    public void StartAOE()
    {
        // Only the arm has an AOE state, and the body Animator is not changed.
        if (armAttachment)
        {
            armAttachment.Play(_attachmentAOEHash);    
        }
    }

    public void StartDeath(bool onTheSpot)
    {
        _animator.SetBool(_moveHash, false);
        _animator.SetBool(_knockedBackHash, false);
        _animator.SetBool(_dashHash, false);
        _animator.SetBool(_meleeHash, false);
        _animator.SetBool(_projectileHash, false);
        _animator.SetBool(_evadeStartHash, false);
        _animator.SetBool(_evadeEndHash, false);
        _animator.SetBool(_suckUpHash, false);
        // Idle is cleared here as well, unlike in StartIdle, so that no flag set earlier is still
        // true while a death state plays.
        _animator.SetBool(_idleHash, false);

        int chooseAnimation;

        // Random.Range with int arguments excludes the upper bound, so on the spot picks 0, 1 or
        // 2, and otherwise 3, 4 or 5; the switch covers exactly these six values.
        if (onTheSpot == true)
        {
            chooseAnimation = Random.Range(0, 3);
        }

        else
        {
            chooseAnimation = Random.Range(3, 6);
        }

        switch (chooseAnimation)
        {
            case 0:
                _animator.Play(_creatureDeath00);
                break;
            case 1:
                _animator.Play(_creatureDeath01);
                break;
            case 2:
                _animator.Play(_creatureDeath02);
                break;
            case 3:
                _animator.Play(_creatureDeath03);
                break;
            case 4:
                _animator.Play(_creatureDeath04);
                break;
            case 5:
                _animator.Play(_creatureDeath05);
                break;
        }

        // Arm and leg blend back to the idle attachment state, while the tail is left as it was.
        if (armAttachment)
        {
            armAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }

        if (legAttachment)
        {
            legAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }
    }

    public void StartSuckUp()
    {
        _animator.SetBool(_suckUpHash, true);
    }

    public void StartSuckDown()
    {
        // Played directly rather than through a flag. StartSuckUp only sets SuckingUp, which
        // StartIdle, StartDeath and StartVictory clear.
        _animator.Play(_suckDownHash);
    }

    public void StartVictory()
    {
        // Every action flag except Idle is cleared before the victory blends, and the tail joins
        // them.
        _animator.SetBool(_moveHash, false);
        _animator.SetBool(_knockedBackHash, false);
        _animator.SetBool(_dashHash, false);
        _animator.SetBool(_meleeHash, false);
        _animator.SetBool(_projectileHash, false);
        _animator.SetBool(_evadeStartHash, false);
        _animator.SetBool(_evadeEndHash, false);
        _animator.SetBool(_suckUpHash, false);

        _animator.SetBool(_meleeHash, true);

        if (armAttachment)
        {
            armAttachment.CrossFade(_attachmentVictoryHash, 0.2f);
        }

        if (legAttachment)
        {
            legAttachment.CrossFade(_attachmentVictoryHash, 0.2f);
        }

        if (tailAttachment)
        {
            tailAttachment.CrossFade(_attachmentVictoryHash, 0.2f);
        }
    }

    public void StartLoss()
    {
        // Only the arm has a loss state; the body and the other attachments keep their current
        // animation.
        if (armAttachment)
        {
            armAttachment.CrossFade(_attachmentLossHash, 0.2f);
        }
    }

    public void Stop()
    {
        // The speed is zeroed on body, arm and leg first, then arm and leg blend to idle. Body
        // bool flags are untouched, so StartIdle is still needed to reset them.
        _animator.SetFloat(_creatureAnimMoveSpeedHash, 0.0f);

        if (armAttachment)
        {
            armAttachment.SetFloat(_creatureAnimMoveSpeedHash, 0.0f);
        }

        if (legAttachment)
        {
            legAttachment.SetFloat(_creatureAnimMoveSpeedHash, 0.0f);
        }

        if (armAttachment)
        {
            armAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }

        if (legAttachment)
        {
            legAttachment.CrossFade(_attachmentIdleBattleHash, 0.5f);
        }
    }
}
