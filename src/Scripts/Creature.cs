/*
 * Holds a creature's saved data and its movement settings. CreatureInfo bundles name, features,
 * battle stats, shapes and skill indices for XML serialization; its runtime skill array and icon
 * texture are left out of that. The icon is loaded lazily from a JPG in the persistent data
 * folder, with the file chosen by the player/AI flag and creatureIndex. GetNewIcon first makes
 * sure placeholder images exist for player slots 0–99 and AI slots 0–2, then reloads the icon from
 * disk. CreatureMovement stores the tween parameters of a move and can copy them onto another
 * instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class CreatureInfo
{
    public string creatureName;
    public CreatureFeatures features;
    public BattleStats stats;
    public BaseShape[] shapes;
    public UnlockedSkillsData unlockedSkillsData;
    /// <summary>
    /// Sized to eight entries by the constructor, all starting at zero.
    /// </summary>
    public int[] starterSkillIndices;
    /// <summary>
    /// Five equipped skill slots; the constructor puts 1 in the first slot and 0 in the rest.
    /// </summary>
    public int[] skillIndices;
    public int skillToTry;
    public int creatureIndex;
    public bool hasSkillsEquipped;

    /// <summary>
    /// Not written by XmlSerializer, so after loading it holds whatever the runtime assigns. The
    /// constructor allocates five entries to match skillIndices.
    /// </summary>
    [XmlIgnore]
    public Skill[] skills;
    /// <summary>
    /// Picks the image file prefix, "Creature_" or "AICreature_", in both icon loaders.
    /// </summary>
    public bool isPlayerCreature = true;

    public CreatureInfo()
    {
        creatureName = string.Empty;
        features = new CreatureFeatures();
        stats = new BattleStats();
        shapes = new BaseShape[0];
        starterSkillIndices = new int[8];
        skillIndices = new int[5];
        unlockedSkillsData = new UnlockedSkillsData();
        isPlayerCreature = true;
        hasSkillsEquipped = false;
        for (int i = 0; i < starterSkillIndices.Length; i++)
            starterSkillIndices[i] = 0;

        for (int i = 0; i < skillIndices.Length; i++)
            skillIndices[i] = 0;

        skillIndices[0] = 1;

        skills = new Skill[5];
    }

    /// <summary>
    /// Cached texture; once set, the getter stops touching the disk until GetNewIcon or the setter
    /// replaces it.
    /// </summary>
    private Texture2D _icon;

    [XmlIgnore]
    public Texture2D icon
    {
        get
        {
            if (_icon == null)
            {
                // Example: a player creature with creatureIndex 7 reads
                // CreatureImages/Creature_7.jpg. The file must already exist, for instance one
                // written by GetNewIcon, or ReadAllBytes throws.
                var path = Application.persistentDataPath+"/CreatureImages/" + (isPlayerCreature ? "Creature_" : "AICreature_")
                    + creatureIndex + ".jpg";
                var bytes = File.ReadAllBytes(path);
                // LoadImage resizes the texture to the decoded image, so 512x512 is only the
                // starting size.
                _icon = new Texture2D(512, 512, TextureFormat.RGB24, false);
                _icon.LoadImage(bytes);
            }
            return _icon;
        }
        set
        {
            _icon = value;
        }
    }

    public Texture2D GetNewIcon()
    {
        if (!Directory.Exists(Application.persistentDataPath + "/CreatureImages"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/CreatureImages");
        }
        // A blank 2x2 texture whose JPG encoding is used as the placeholder for every missing slot
        // image.
        Texture2D boop = new Texture2D(2, 2);
        for (int i = 0; i < 100; i++)
        {
            if (!File.Exists(Application.persistentDataPath + "/CreatureImages/Creature_" + i + ".jpg"))
            {
                // Existing images are never overwritten; only missing slot files get the
                // placeholder.
                File.WriteAllBytes(Application.persistentDataPath + "/CreatureImages/Creature_" + i + ".jpg", boop.EncodeToJPG());
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (!File.Exists(Application.persistentDataPath + "/CreatureImages/AICreature_" + i + ".jpg"))
            {
                File.WriteAllBytes(Application.persistentDataPath + "/CreatureImages/AICreature_" + i + ".jpg", boop.EncodeToJPG());
            }
        }
        
        // Unlike the getter, this always rereads the file and replaces the cache, so a changed
        // image on disk is picked up.
        var path = Application.persistentDataPath + "/CreatureImages/" + (isPlayerCreature ? "Creature_" : "AICreature_")
                    + creatureIndex + ".jpg";
        var bytes = File.ReadAllBytes(path);
        _icon = new Texture2D(512, 512, TextureFormat.RGB24, false);
        _icon.LoadImage(bytes);

        return _icon;
    }

}

[Serializable]
public class CreatureMovement
{
    public float tweenTime;
    public float distance;

    public LeanTweenType speedTween;
    public float startSpeed;
    public float endSpeed;

    public LeanTweenType accelerationTween;
    public float startAcceleration;
    public float endAcceleration;

    public LeanTweenType heightTween;
    public float height;

    public bool rotateTowardsOpponent;
    public bool rotateAwayFromOpponent;
    public int bouncesOnLanding = 0;

    /// <summary>
    /// Copies from this instance into the argument, overwriting all of the argument's fields; this
    /// instance is left unchanged.
    /// </summary>
    public void SetCreatureMovement(CreatureMovement newCreatureMovement)
    {
        newCreatureMovement.tweenTime = tweenTime;
        newCreatureMovement.distance = distance;

        newCreatureMovement.speedTween = speedTween;
        newCreatureMovement.startSpeed = startSpeed;
        newCreatureMovement.endSpeed = endSpeed;

        newCreatureMovement.accelerationTween = accelerationTween;
        newCreatureMovement.startAcceleration = startAcceleration;
        newCreatureMovement.endAcceleration = endAcceleration;

        newCreatureMovement.heightTween = heightTween;
        newCreatureMovement.height = height;

        newCreatureMovement.rotateTowardsOpponent = rotateTowardsOpponent;
        newCreatureMovement.rotateAwayFromOpponent = rotateAwayFromOpponent;
        newCreatureMovement.bouncesOnLanding = bouncesOnLanding;
    }
}

public class CreatureRandomLocation : MonoBehaviour
{
    public int walkRadius;
    public ArenaController arenaController;
    private System.Collections.IEnumerator GetRandomLocation()
    {
        // Picks a point up to walkRadius away from the object's position and samples the nearest
        // navmesh position within that radius, using area mask 1.
        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * walkRadius;
        randomDirection += transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, walkRadius, 1);

        // Random.Range with int arguments excludes the upper bound, so the wait is 0, 1 or 2
        // seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0,3));
    }
}
