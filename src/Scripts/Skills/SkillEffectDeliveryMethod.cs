/*
 * When a skill effect is delivered: on contact or on arrival.
 */
using UnityEngine;

public enum SkillEffectDeliveryMethod
{
	OnContact, OnArrival
}
