// The attachment prefabs that the first scene builds, as the customiser puts them on a creature (issue 9).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AttachmentPrefabTests : GameTest
{

    // Attachment.Awake needs each part's child and the shader; the database's Start needs a prefab for every row.
    [Fact]
    public void ACreaturesFeaturesPutTheirRowsAttachmentsOnTheCustomiser()
    {
        Scenes.Launch();
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);
        AttachmentDatabase database = Object.FindObjectOfType<CBLManager>().attachmentDatabase;

        GameObject creature = Scenes.Root("Creature Customiser");
        creature.AddComponent<SkinnedMeshRenderer>();
        creature.AddComponent<BlendShapeCollider>();
        creature.AddComponent<ColourDatabase>().colours = new Color[80];
        creature.AddComponent<CreatureSkinDatabase>().skins = new[] { new CreatureSkin() };
        AttachmentCustomiser customiser = creature.AddComponent<AttachmentCustomiser>();
        foreach (var point in typeof(AttachmentCustomiser).GetFields().Where(f => f.FieldType == typeof(AttachmentRaycastPoint)))
            point.SetValue(customiser, Scenes.Child<AttachmentRaycastPoint>(point.Name, creature));
        Scenes.Wake(creature);
        var info = new CreatureInfo();
        info.features.selectedEyes = 2;
        info.features.selectedArms = 1;
        customiser.LoadFeatures(info, database);
        FrameLoop.RunSeconds(FrameLoop.StepSeconds);

        Assert.DoesNotContain("Exception:", log.ToString());
        Assert.Equal(new Google2u.AttachmentTable[] { database.eyesDatabase, database.earsDatabase, database.nosesDatabase, database.mouthsDatabase,
            database.armsDatabase, database.legsDatabase, database.backsDatabase, database.tailsDatabase }.Select(t => t.Rows.Count),
            new[] { database.eyeAttachments, database.earAttachments, database.noseAttachments, database.mouthAttachments,
            database.armAttachments, database.legAttachments, database.backAttachments, database.tailAttachments }.Select(l => l.Count));
        Assert.Equal(new[] { "Attachment_Eye02_Disk", "Attachment_Arm00_FloatingPaw", "Attachment_EmptyTail" },
            new[] { customiser.attachedEyes, customiser.attachedArms, customiser.attachedTail }.Select(a => a.attachmentName));
        Assert.Equal(new[] { 2, 1 }, new[] { customiser.attachedEyes.attachmentID_TypeSpecific, customiser.attachedArms.attachmentID_TypeSpecific });
        Assert.Equal("Attachment_Arm", customiser.attachedArms.tag);
    }
}
