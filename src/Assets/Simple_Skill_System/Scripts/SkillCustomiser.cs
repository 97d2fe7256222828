using UnityEngine;

public class SkillCustomiser : MonoBehaviour {
	
	public SkillDatabase skillDatabase;
	
	public int[] skillIndices;					// array of skills that are on the dragon. Size of 5
	
	void Start () {
		skillDatabase = FindObjectOfType<SkillDatabase>();
		skillIndices = new int[5];					// we always have 5 skills per dragon
		skillIndices[0] = 1;
	}
	
	public void Save (CreatureInfo c) {
		c.hasSkillsEquipped = true;
		// Copies rather than sharing the array, so later edits here don't change the saved info.
		c.skillIndices = new int[skillIndices.Length];		// ensure your creature info save is sized correctly before copying the array	
		for (int i = 0; i < skillIndices.Length; i++){
			c.skillIndices[i] = skillIndices[i];
		}
	}
	
	public void Load (CreatureInfo c) {
		
		// Takes the saved length rather than forcing 5. A null saved array throws.
		skillIndices = new int[c.skillIndices.Length];
		for (int i = 0; i < c.skillIndices.Length; i++){
			skillIndices[i] = c.skillIndices[i];
		}
		
	}
	
}
