/*
 * Broadcasts reveal start and finish as static events; with no subscribers, each call does
 * nothing.
 */
using UnityEngine;
using System;

public class Window_GameCard : MonoBehaviour
{
	public static event Action OnStartRevealEvent;
	public static event Action OnFinishRevealEvent;

	public void StartReveal()
	{
		OnStartRevealEvent?.Invoke();
	}

	public void FinishReveal()
	{
		OnFinishRevealEvent?.Invoke();
	}
}
