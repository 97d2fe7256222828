/*
 * Serializable pair of a custom-effect flag and its object; copying copies both references.
 */
using UnityEngine;

[System.Serializable]
public class SkillEffectObject
{
    public bool useCustomEffect;
    public GameObject skillEffectObject;

    public SkillEffectObject(SkillEffectObject other)
    {
        useCustomEffect = other.useCustomEffect;
        skillEffectObject = other.skillEffectObject;
    }
}
