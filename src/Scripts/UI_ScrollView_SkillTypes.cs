/*
 * Scroll view whose ChangeElement override only calls the base version.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ScrollView_SkillTypes: UI_ScrollView {

	public override void ChangeElement(int newElement)
	{ 
		base.ChangeElement(newElement);
	}

}
