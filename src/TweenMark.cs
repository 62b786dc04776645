using UnityEngine;
using System.Collections;

// The winning mark's pulse: enlarges the mark for a moment, then sets it back to scale.
public class TweenMark : MonoBehaviour
{
	public static void Begin(GameObject go, Vector3 scale)
	{
		TweenMark tween = go.GetComponent<TweenMark>();
		if (tween == null)
			tween = go.AddComponent<TweenMark>();
		tween.StartCoroutine(tween.Pulse(scale));
	}

	IEnumerator Pulse(Vector3 scale)
	{
		transform.localScale = scale + new Vector3(0.2f, 0.2f, 0);
		yield return new WaitForSeconds(0.3f);
		transform.localScale = scale;
	}
}
