/*
 * Base for slider scripts, giving each one a Slider reference to read and set.
 */
using UnityEngine;

using UnityEngine.UI;

public class UI_Slider : MonoBehaviour
{
	public Slider slider;
}
