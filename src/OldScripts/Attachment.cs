/*
 * Cosmetic creature attachment that builds its own material from the inspector shader, texture and
 * base colour. It assigns that material to each mesh under the first child of its one or two
 * attach transforms. Later colour, boost and animator calls act on that per-instance material and
 * the optional Animator, so they rely on Awake having run.
 */
using UnityEngine;

public class Attachment : MonoBehaviour {
	public enum AttachmentType { Single, Double }

	public int attachmentID_GameOrder;
	public int attachmentID_TypeSpecific;
	public string attachmentName;
	public bool set;
	public string setName;
	public SkillEffectType creatureType;
	public bool isNew;
	public bool enabledInCBL;
	public AttachmentType attachmentType;
	public Transform singleTransform;
	public Transform leftTransform;
	public Transform rightTransform;

	public float minScale;
	public float maxScale;
	public float depthMultiplier = 1.0f;
	public Texture2D texture;
    public Shader shader;
	public Color baseColour;
	public bool hasSecondaryColour;
		
	/// <summary>
	/// Built in Awake and shared by every renderer of this attachment, so one SetColours or
	/// SetBoost call changes both sides of a Double attachment.
	/// </summary>
	private Material material;
	
	private Animator animator;

	public BattleStats battleStats;
	
	public string uI_Description_1;
	public string uI_Description_2;
	
	void Awake () {
		animator = GetComponent<Animator>();
        material = new Material(shader);
		material.SetTexture("_Mask", texture);
		material.SetColor("_BaseColour", baseColour);

		// Single uses singleTransform, and Double uses left and right. In each case only the
		// MeshRenderers under child 0 are set up, with shadows, reflection probes and motion
		// vectors off and light probes blended.
		if (attachmentType == AttachmentType.Single) {
			Renderer[] rends = singleTransform.GetChild(0).GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < rends.Length; i++) {
				rends[i].material = material;
				rends[i].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.BlendProbes;
				rends[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				rends[i].receiveShadows = false;
				rends[i].motionVectors = false;
				rends[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			}		
		}
		if (attachmentType == AttachmentType.Double) {
			Renderer[] rends = leftTransform.GetChild(0).GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < rends.Length; i++) {
				rends[i].material = material;
				rends[i].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.BlendProbes;
				rends[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				rends[i].receiveShadows = false;
				rends[i].motionVectors = false;
				rends[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			}
			rends = rightTransform.GetChild(0).GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < rends.Length; i++) {
				rends[i].material = material;
				rends[i].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.BlendProbes;
				rends[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				rends[i].receiveShadows = false;
				rends[i].motionVectors = false;
				rends[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			}
		}
	}

	public void SetColours (Color primary, Color secondary) {
		material.SetColor("_ColourOne",primary);
		if (hasSecondaryColour) {
			material.SetColor("_ColourTwo",secondary);
		}
		else {
			material.SetColor("_ColourTwo",secondary);
		}
	}

	public void SetBoost (float boostLevel) {
		material.SetFloat("_Boost",boostLevel);
	}
	
	/// <summary>
	/// Disabling first replays the current layer-0 state from normalized time 0, then turns the
	/// Animator off; with no Animator found, nothing happens.
	/// </summary>
	public void SetAnimatorEnabled (bool enable) {
		if (animator != null) {
			if (enable) {
				animator.enabled = true;
			}
			else {
				AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
				animator.Play(state.fullPathHash,0,0);
				animator.enabled = false;
			}
		}
	}
}
