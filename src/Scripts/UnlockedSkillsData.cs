/*
 * A serializable list of unlocked skill numbers, which starts as an empty list rather than null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UnlockedSkillsData
{
    public List<int> unlockedSkills = new List<int>();
}
