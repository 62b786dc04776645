/*
 * Greys out a card button's widgets and disables its collider while a card reveal runs, then
 * restores them when it finishes. It listens to static Window_GameCard events from Awake until
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class UICardsButtonLocker : MonoBehaviour {

	public bool includeLabels;
	UIWidget[] widgets = new UIWidget[0];
	public BoxCollider _collider;
	bool is_locked;

	void Awake()
	{
		Window_GameCard.OnStartRevealEvent += Lock;
		Window_GameCard.OnFinishRevealEvent += Unlock;
		
		if( _collider == null )
		{
			_collider = gameObject.GetComponent<BoxCollider>();
		}

		widgets = gameObject.GetComponentsInChildren<UIWidget>();
	}

	void Lock()
	{
		StartCoroutine(LockWidgets(true));
	}

	void Unlock()
	{
		StartCoroutine(LockWidgets(false));
	}

	IEnumerator LockWidgets( bool _lock )
	{
		// Repeated lock or unlock requests are ignored, so the state toggles only once per change.
		if( _lock && is_locked || !_lock && !is_locked )
			yield break;

		is_locked = _lock;

		if( _collider != null )
		{
			_collider.enabled = !_lock;
		}

		// The collider changes immediately, while the colours change after 0.21 seconds.
		yield return new WaitForSeconds(0.21f);
		
		for(int i=0;i<widgets.Length;i++)
		{
			// Labels keep their colour unless includeLabels is set.
			if(!includeLabels && widgets[i] is UILabel)
			{
				continue;
			}
			
			widgets[i].color = _lock ? Color.gray : Color.white;
		}
	}

    void OnDestroy()
    {
        Window_GameCard.OnStartRevealEvent -= Lock;
        Window_GameCard.OnFinishRevealEvent -= Unlock;
    }
}
