/*
 * Shows a skill category's skills when its element becomes highlighted. Unless a skill panel is
 * open, it clears the scroll view, then after 0.25 seconds it passes its skill objects to the
 * scroll view.
 */
using UnityEngine;
using System.Collections;

public class UI_Element_SkillType : UI_Element
{
	public UI_ScrollView_Skills scrollViewSkills;
	
	public GameObject[] skillTypeSkills;

	private Job _delayShowSkills;

    protected override void HighlightActive()
    {
        base.HighlightActive();

		if (scrollViewSkills.skillPanelActive == false)
		{
			scrollViewSkills.DisableAllElements();
		}

		_delayShowSkills = new Job(EnableSkillIcons(), true);
    }

	protected override void HighlightNonActive ()
	{
		base.HighlightNonActive ();
		
		// Cancels a pending delayed show, so a category that is scrolled past quickly does not
		// display its skills.
		if (_delayShowSkills != null && _delayShowSkills.running == true)
		{
			_delayShowSkills.kill();
		}
	}

	private IEnumerator EnableSkillIcons()
	{
		yield return new WaitForSeconds (0.25f);

		// receive skills to display
		StartCoroutine(scrollViewSkills.ReceiveSkillsToShow(skillTypeSkills));
	}

    protected override void OnDisable()
    {
        if (_delayShowSkills != null && _delayShowSkills.running == true)
        {
            _delayShowSkills.kill();
        }
    }
}
