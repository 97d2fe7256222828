// The attachment prefabs that the CBLManager's prefab held in AttachmentDatabase's eight lists: one for each Google2u row of
// its kind, under the inactive prefab holder. AttachmentDatabase.Start then orders them by row and fills in the rows' data.
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using Object = UnityEngine.Object;

public static class AttachmentPrefabs
{
    public static void Fill(AttachmentDatabase database)
    {
        var shader = new Shader { name = "Attachment" };
        Kind<Eyes>(database.eyePrefabs, shader, Attachment.AttachmentType.Single, "Untagged");
        Kind<Mouths>(database.mouthPrefabs, shader, Attachment.AttachmentType.Single, "Attachment_Mouth");
        Kind<Noses>(database.nosePrefabs, shader, Attachment.AttachmentType.Single, "Untagged");
        // The appearance panel moves ears only as a pair (UI_Panel_Appearance.SetTweakValues); the customiser places arms only as a pair.
        Kind<Ears>(database.earPrefabs, shader, Attachment.AttachmentType.Double, "Attachment_Ear");
        Kind<Arms>(database.armPrefabs, shader, Attachment.AttachmentType.Double, "Attachment_Arm");
        Kind<Legs>(database.legPrefabs, shader, Attachment.AttachmentType.Single, "Attachment_Leg");
        Kind<Backs>(database.backPrefabs, shader, Attachment.AttachmentType.Single, "Attachment_Back");
        Kind<Tails>(database.tailPrefabs, shader, Attachment.AttachmentType.Single, "Attachment_Tail");
    }

    // Creature.GetAttachmentRenderes and CreatureAnimator.FindAttachments find a creature's attachments by these tags.
    static void Kind<T>(List<GameObject> prefabs, Shader shader, Attachment.AttachmentType type, string tag) where T : AttachmentTable
    {
        foreach (AttachmentRow row in Rows<T>())
        {
            GameObject prefab = Scenes.Child(row._Attachment_Name, Scenes.Prefabs);
            prefab.tag = tag;
            Attachment attachment = prefab.AddComponent<Attachment>();
            attachment.attachmentID_TypeSpecific = row._AttachmentID_TypeSpecific;
            attachment.attachmentType = type;
            attachment.shader = shader;
            attachment.minScale = 0.5f;
            attachment.maxScale = 1.5f;
            attachment.hasSecondaryColour = true;
            if (tag == "Attachment_Leg") prefab.AddComponent<AttachmentLegHeight>();   // Creature.GetBaseOffset reads it
            if (type == Attachment.AttachmentType.Single) attachment.singleTransform = Part("Single", prefab);
            else
            {
                attachment.leftTransform = Part("Left", prefab);
                attachment.rightTransform = Part("Right", prefab);
            }
            prefabs.Add(prefab);
        }
    }

    // A placed part: Attachment.Awake gives its first child's mesh renderers the attachment's material.
    static Transform Part(string name, GameObject prefab)
    {
        GameObject part = Scenes.Child(name, prefab);
        Scenes.Child<MeshRenderer>("Mesh", part);
        return part.transform;
    }

    // The tables load their rows in their Awake, which the manager's own copies only reach when the scene wakes:
    // a short-lived active copy gives the rows now.
    static List<AttachmentRow> Rows<T>() where T : AttachmentTable
    {
        var sheet = new GameObject(typeof(T).Name);
        List<AttachmentRow> rows = sheet.AddComponent<T>().Rows;
        Object.DestroyImmediate(sheet);
        return rows;
    }
}
