/*
 * Serializable description of an AI player: name parts, description and ranking text, sprite
 * indices for eyes, hair, nose, mouth and skin tone, plus intell and aggr values. The copy
 * constructor duplicates every field, and because strings are immutable the copy is fully
 * independent of its source.
 */
using UnityEngine;

[System.Serializable]
public class AIPlayerInfo
{
    public bool female;
    public string initial;
    public string surname;
    public string description;
    public string ranking;
    public int eyeSpriteIndex;
    public int hairSpriteIndex;
    public int noseSpriteIndex;
    public int mouthSpriteIndex;
    public int skinToneIndex;
    public int intell;
    public int aggr; 

    public AIPlayerInfo(AIPlayerInfo other)
    {
        female = other.female;
        initial = other.initial;
        surname = other.surname;
        description = other.description;
        ranking = other.ranking;
        eyeSpriteIndex = other.eyeSpriteIndex;
        hairSpriteIndex = other.hairSpriteIndex;
        noseSpriteIndex = other.noseSpriteIndex;
        mouthSpriteIndex = other.mouthSpriteIndex;
        skinToneIndex = other.skinToneIndex;
        intell = other.intell;
        aggr = other.aggr; 
    }

    /// <summary>
    /// Defaults use the literal text "NULL" rather than null references, index 1 for every sprite
    /// slot and 0 for intell and aggr.
    /// </summary>
    public AIPlayerInfo()
    {
        female = true;
        initial = " ";
        surname = "NULL";
        description = "NULL";
        ranking = "NULL";
        eyeSpriteIndex = 1;
        hairSpriteIndex = 1;
        noseSpriteIndex = 1;
        mouthSpriteIndex = 1;
        skinToneIndex = 1;
        intell = 0;
        aggr = 0;
    }
}
