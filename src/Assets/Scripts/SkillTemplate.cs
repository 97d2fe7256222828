/*
 * Two serializable named templates, one holding SkillMedium entries and one holding BeginnerSkills
 * entries.
 */
using UnityEngine;

[System.Serializable]
public class SkillSetTemplate
{
    public string templateName;
    public SkillMedium[] mediums;
}

[System.Serializable]
public class BeginnerSkillTemplate
{
    public string templateName;
    public BeginnerSkills[] mediums;
}
