/*
 * Holds one creature's customisation as plain serializable data: which skin and attachments are
 * picked, a colour index pair per part, each attachment's scale and depth, the raycast offsets for
 * every attachment slot, and the skin tiling, offset, base height and voice pitch. The field
 * initialisers give a new creature its defaults. The copy constructor makes a deep copy. Numbers
 * and Vector structs are copied by assignment, and each AttachmentColours is rebuilt as a new
 * object, so changing a copy's colours never reaches the source.
 */
using UnityEngine;

// A creature's look as the customiser saves it: the selected skin and attachments (indices into the
// databases, 0 = none), their colours, scale and depth, and where each attachment sits on the shape
[System.Serializable]
public class CreatureFeatures {
    public int selectedSkin;
    public int selectedEyes;
    public int selectedEars;
    public int selectedNose;
    public int selectedMouth;
    public int selectedArms;
    public int selectedLegs;
    public int selectedBack;
    public int selectedTail;

    /// <summary>
    /// Each part gets its own AttachmentColours instance, so no two parts share one object. A fresh
    /// creature has both colour indices at 0 for every part.
    /// </summary>
    public AttachmentColours baseShapeColours = new AttachmentColours ();
    public AttachmentColours eyeColours = new AttachmentColours ();
    public AttachmentColours earColours = new AttachmentColours ();
    public AttachmentColours noseColours = new AttachmentColours ();
    public AttachmentColours mouthColours = new AttachmentColours ();
    public AttachmentColours armColours = new AttachmentColours ();
    public AttachmentColours legColours = new AttachmentColours ();
    public AttachmentColours backColours = new AttachmentColours ();
    public AttachmentColours tailColours = new AttachmentColours ();

    /// <summary>
    /// Scales start at 1, while the depths below start at 0.
    /// </summary>
    public float eyesScale = 1f;
    public float earsScale = 1f;
    public float noseScale = 1f;
    public float mouthScale = 1f;
    public float armsScale = 1f;
    public float legsScale = 1f;
    public float backScale = 1f;
    public float tailScale = 1f;

    public float eyesDepth;
    public float earsDepth;
    public float noseDepth;
    public float mouthDepth;
    public float armsDepth;
    public float legsDepth;
    public float backDepth;
    public float tailDepth;

    // raycast point offsets (AttachmentRaycastPoint.xyPos)
    public Vector3 leftEyeRaycastPositionXY;
    public Vector3 centreEyeRaycastPositionXY;
    public Vector3 rightEyeRaycastPositionXY;
    public Vector3 leftEarRaycastPositionXY;
    public Vector3 centreEarRaycastPositionXY;
    public Vector3 rightEarRaycastPositionXY;
    public Vector3 noseRaycastPositionXY;
    public Vector3 mouthRaycastPositionXY;
    public Vector3 leftArmRaycastPositionXY;
    public Vector3 rightArmRaycastPositionXY;
    public Vector3 leftLegRaycastPositionXY;
    public Vector3 centreLegRaycastPositionXY;
    public Vector3 rightLegRaycastPositionXY;
    public Vector3 backRaycastPositionXY;
    public Vector3 tailRaycastPositionXY;

    public float baseHeightOffset;
    public Vector2 skinOffset;
    /// <summary>
    /// Tiling starts at 2.5 on both axes, and the skin offset starts at zero.
    /// </summary>
    public Vector2 skinTiling = new Vector2 (2.5f, 2.5f);
    public float voicePitch = 1f;

    /// <summary>
    /// Leaves every field at its initialiser default.
    /// </summary>
    public CreatureFeatures () {
    }

    /// <summary>
    /// Passing null returns before any copy, so new CreatureFeatures(null) ends up with the same
    /// defaults as new CreatureFeatures().
    /// </summary>
    public CreatureFeatures (CreatureFeatures other) {
        if(other == null)
            return;

        selectedSkin = other.selectedSkin;
        selectedEyes = other.selectedEyes;
        selectedEars = other.selectedEars;
        selectedNose = other.selectedNose;
        selectedMouth = other.selectedMouth;
        selectedArms = other.selectedArms;
        selectedLegs = other.selectedLegs;
        selectedBack = other.selectedBack;
        selectedTail = other.selectedTail;

        // A fresh AttachmentColours is built per part rather than sharing the reference. If the
        // source's slot is null, the AttachmentColours copy constructor returns early, so the copy
        // gets a slot of 0/0 instead of null.
        baseShapeColours = new AttachmentColours (other.baseShapeColours);
        eyeColours = new AttachmentColours (other.eyeColours);
        earColours = new AttachmentColours (other.earColours);
        noseColours = new AttachmentColours (other.noseColours);
        mouthColours = new AttachmentColours (other.mouthColours);
        armColours = new AttachmentColours (other.armColours);
        legColours = new AttachmentColours (other.legColours);
        backColours = new AttachmentColours (other.backColours);
        tailColours = new AttachmentColours (other.tailColours);

        eyesScale = other.eyesScale;
        earsScale = other.earsScale;
        noseScale = other.noseScale;
        mouthScale = other.mouthScale;
        armsScale = other.armsScale;
        legsScale = other.legsScale;
        backScale = other.backScale;
        tailScale = other.tailScale;

        eyesDepth = other.eyesDepth;
        earsDepth = other.earsDepth;
        noseDepth = other.noseDepth;
        mouthDepth = other.mouthDepth;
        armsDepth = other.armsDepth;
        legsDepth = other.legsDepth;
        backDepth = other.backDepth;
        tailDepth = other.tailDepth;

        // Vector3 is a struct, so each assignment copies its x, y and z values, and the copy never
        // aliases the source's positions.
        leftEyeRaycastPositionXY = other.leftEyeRaycastPositionXY;
        centreEyeRaycastPositionXY = other.centreEyeRaycastPositionXY;
        rightEyeRaycastPositionXY = other.rightEyeRaycastPositionXY;
        leftEarRaycastPositionXY = other.leftEarRaycastPositionXY;
        centreEarRaycastPositionXY = other.centreEarRaycastPositionXY;
        rightEarRaycastPositionXY = other.rightEarRaycastPositionXY;
        noseRaycastPositionXY = other.noseRaycastPositionXY;
        mouthRaycastPositionXY = other.mouthRaycastPositionXY;
        leftArmRaycastPositionXY = other.leftArmRaycastPositionXY;
        rightArmRaycastPositionXY = other.rightArmRaycastPositionXY;
        leftLegRaycastPositionXY = other.leftLegRaycastPositionXY;
        centreLegRaycastPositionXY = other.centreLegRaycastPositionXY;
        rightLegRaycastPositionXY = other.rightLegRaycastPositionXY;
        backRaycastPositionXY = other.backRaycastPositionXY;
        tailRaycastPositionXY = other.tailRaycastPositionXY;

        baseHeightOffset = other.baseHeightOffset;
        // Vector2 is also a struct, so the offset and tiling are copied by value.
        skinOffset = other.skinOffset;
        skinTiling = other.skinTiling;
        voicePitch = other.voicePitch;
    }
}
