/*
 * Holds the inspector data for one skill: identity, art, type, medium, delivery, timing, energy
 * cost and effects. In testMode, cooldown is zeroed once at Awake.
 */
using UnityEngine;

[System.Serializable]
public class Skill : MonoBehaviour {
	public bool testMode;
    public int skillID;
    public string skillName;
    public string skillDescriptionTranslationID;
    public Sprite skillSprite;
    public Sprite skillTypeSprite;
    public Color skillTypeColour;
    public bool skillLocked;
    public bool implemented;

    public SkillEffectType skillType;
    public SkillMedium medium;
	public SkillMutation mutation;
	public SkillActivationMethod activationMethod;
	public bool trackWhilstSelected;

    public SkillEffectDeliveryMethod deliveryMethod;

    public float skillDuration;
    public float cooldown;
    public float skillCountdownTime;

    public int energyCost;

	public bool isSuperMove;

    public GameObject castSkillEffect;
    public GameObject hitSkillEffect;

    public bool hasCooledDown;
	public bool isSilenced;



	/// <summary>
	/// Runs once, so switching testMode on after Awake leaves cooldown at its inspector value.
	/// </summary>
	void Awake()
	{
		if (testMode) {
			cooldown = 0f;
		}
	}



}
