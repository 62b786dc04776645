/*
 * Turns the controller's three calls into static events, so every subscriber hears any controller;
 * with no subscribers a call does nothing.
 */
using UnityEngine;
using System;

public class UISlotController : MonoBehaviour
{
	public static event Action OnSpinEvent;
	public static event Action AnimateBonusEvent;
	public static event Action AnimateScatterEvent;

	public UIAtlas wildMAtlas, wildLAtlas, wipeMAtlas, wipeLAtlas;

	public void Spin()
	{
		OnSpinEvent?.Invoke();
	}

	public void AnimateBonus()
	{
		AnimateBonusEvent?.Invoke();
	}

	public void AnimateScatter()
	{
		AnimateScatterEvent?.Invoke();
	}
}
