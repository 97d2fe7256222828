/*
 * Gathers every Skill component from skillContainers into one array when the component wakes.
 * Indexes are positions in that array: container order first, then component order within each
 * container. Every query must run after Awake, because until then skills is null.
 * GetSkillArrayFromTemplate builds a random set with one distinct implemented skill per medium.
 * Beginner matches get Dash plus four different random beginner mediums, and other difficulties
 * use a randomly chosen template's medium list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDatabase : MonoBehaviour
{
	public GameObject[] skillContainers;

	Skill[] skills;

	public int numberOfSkills { get; private set; }
	public int numberOfDashSkills;

	public SkillSetTemplate[] templates;

	void Awake()
	{
		List<Skill>	skillList = new List<Skill>();
		for (int i = 0; i < skillContainers.Length; i ++) {
			Skill[] skillArray = skillContainers[i].GetComponents<Skill>();
			for(int s = 0; s < skillArray.Length; s ++)
			{
				skillList.Add(skillArray[s]);
			}
		}
		skills = skillList.ToArray ();
		// numberOfSkills counts all gathered skills, including those not implemented.
		numberOfSkills = skills.Length;
	}
	
	/// <summary>
	/// index is a position in the combined array, the same value SkillIndexForSkill returns. It is
	/// not checked against bounds.
	/// </summary>
	public Skill FindSkill(int index)
	{
		return skills[index];
	}

	public Skill[] GetSkillArrayFromTemplate(MatchDifficulty difficulty)
	{
        if (difficulty == MatchDifficulty.Beginner)
        {
            BeginnerSkillTemplate setTemplate = new BeginnerSkillTemplate();
            setTemplate.mediums = new BeginnerSkills[5];
            // Slot 0 is always Dash. Slots 1 to 4 are drawn from Random.Range(1, 6), which
            // excludes 6, so it yields enum values 1 to 5.
            setTemplate.mediums[0] = BeginnerSkills.Dash;
            for (int i = 1; i < setTemplate.mediums.Length;)
            {
                BeginnerSkills randomSkillType = (BeginnerSkills)Random.Range(1, 6);

                bool repeat = false;
                // Compares only the slots already filled after Dash, and i advances only when the
                // draw is new. Example: the draws 3, 3, 5, 1, 2 give [Dash, 3, 5, 1, 2], because
                // the second 3 is rejected.
                for (int j = 1; j < i; j++)
                {
                    if (setTemplate.mediums[j] == randomSkillType)
                    {
                        repeat = true;
                    }
                }

                if (!repeat)
                {
                    setTemplate.mediums[i] = randomSkillType;
                    i++;
                }
            }

            List<Skill> setList = new List<Skill>();

            for (int i = 0; i < setTemplate.mediums.Length; i++)
            {
                Skill[] mediumArray = GetBeginnerSkillWithMedium(setTemplate.mediums[i]);

                Skill skill;
                // Re-rolls until it finds a skill not yet in the set. Each medium therefore needs
                // at least one implemented skill that has not already been picked.
                do
                {
                    skill = mediumArray[Random.Range(0, mediumArray.Length)];
                }
                while (setList.Contains(skill));

                setList.Add(skill);
            }

            return setList.ToArray();
        }
        else
        {
            SkillSetTemplate setTemplate = new SkillSetTemplate();

			// Picks a template uniformly from templates, which must be non-empty.
			setTemplate = templates[Random.Range(0, templates.Length)];

			List<Skill>	setList = new List<Skill>();
            for (int i = 0; i < setTemplate.mediums.Length; i++)
            {
                Skill[] mediumArray = GetSkillsWithMedium(setTemplate.mediums[i]);

                Skill skill;
                do
                {
                    skill = mediumArray[Random.Range(0, mediumArray.Length)];
                }
                while (setList.Contains(skill));

                setList.Add(skill);
            }

            return setList.ToArray();
        }		
	}
	
	/// <summary>
	/// Returns only implemented skills with that medium, in database order. The array can be empty.
	/// </summary>
	public Skill[] GetSkillsWithMedium(SkillMedium medium)
	{
		List<Skill> mediumList = new List<Skill>();

		for (int i = 0; i < skills.Length; i ++) {
			if (skills [i].medium == medium
			    && skills [i].implemented) {
				mediumList.Add (skills [i]);
			}
		}

		return mediumList.ToArray ();
	}

    public Skill[] GetBeginnerSkillWithMedium(BeginnerSkills medium)
    {
        List<Skill> beginnerMediumList = new List<Skill>();

        for (int i = 0; i < skills.Length; i ++)
        {
            // Matches the two different enums by their names, so a BeginnerSkills value selects
            // skills whose SkillMedium has the identical name.
            if (skills[i].medium.ToString() == medium.ToString()
                && skills[i].implemented)
            {
                beginnerMediumList.Add(skills[i]);
            }
        }

        return beginnerMediumList.ToArray();
    }
	
	
	public int GetRandomSkillIndexFromMedium(SkillMedium medium)
	{
		List<Skill> mediumList = new List<Skill>();
		
		for (int i = 0; i < skills.Length; i ++) {
			if (skills [i].medium == medium
			    && skills [i].implemented) {
				mediumList.Add (skills [i]);
			}
		}
		
		// Returns the chosen skill's skillID, not its array position. The medium needs at least
		// one implemented skill, or the list index fails.
		return mediumList [Random.Range (0, mediumList.Count)].skillID;
	}
	/// <summary>
	/// Linear search by reference. It returns -1 when the skill is not in the database.
	/// </summary>
	public int SkillIndexForSkill(Skill skill)
	{
		for (int i = 0; i < skills.Length; i ++) {
			if (skills [i] == skill) {
				return i;
			}
		}
		
		return -1;
	}

}
