/*
 * Component exposing one inspector-set ToastPreset per stat increase or decrease (attack, defence,
 * speed, acceleration, cooldown, agility) and per status such as silenced, burning or freezing.
 */
using UnityEngine;

public class ToastPresets : MonoBehaviour
{
    public ToastPreset attackPlus;
    public ToastPreset attackMinus;
    public ToastPreset defencePlus;
    public ToastPreset defenceMinus;
    public ToastPreset speedPlus;
    public ToastPreset speedMinus;
    public ToastPreset accelerationPlus;
    public ToastPreset accelerationMinus;
    public ToastPreset cooldownPlus;
    public ToastPreset cooldownMinus;
    public ToastPreset agilityPlus;
    public ToastPreset agilityMinus;
    public ToastPreset camouflague;
    public ToastPreset silenced;
    public ToastPreset exhausted;
    public ToastPreset burning;
    public ToastPreset electroFrying;
    public ToastPreset freezing;
    public ToastPreset confused;
}

[System.Serializable]
public class ToastPreset
{
    /// <summary>
    /// Colour, sprite and text are grouped so one preset can be stored in a ToastInfo.
    /// </summary>
    public Color toastColor;
    public Sprite toastSprite;
    public string toastText;
}
