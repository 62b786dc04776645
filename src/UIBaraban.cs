using UnityEngine;

// A reel; its children are its marks.
public class UIBaraban : MonoBehaviour
{
	public bool haveSpacial;

	void Awake()
	{
		UISlotController.OnSpinEvent += ClearSpacial;
	}

	void ClearSpacial()
	{
		haveSpacial = false;
	}

	void OnDestroy()
	{
		UISlotController.OnSpinEvent -= ClearSpacial;
	}
}
