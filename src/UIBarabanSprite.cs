/*
 * Drives one reel symbol sprite. It shows its mark's static sprite and, on request, spawns a
 * sibling object under the same parent that plays an animation from the mark's atlas. Setting
 * markInfo clears any running animation, then subscribes to the controller's bonus or scatter
 * event to match the mark type, and every spin event resets the sprite again. For wild marks the
 * reel's other wild symbols are counted, and two or three can be merged into one large wild
 * animation preceded by a wipe. OnDestroy removes all three static subscriptions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBarabanSprite : UISprite
{
	MarkInfo m_markInfo;
	/// <summary>
	/// Points at the animation component currently playing, which lives on a separate sibling
	/// GameObject, so cleanup destroys that object rather than this one.
	/// </summary>
	UISpriteAnimation animation;
	GameObject child;

	private void Awake()
	{
		UISlotController.OnSpinEvent += ResetAnimation;
	}

	public MarkInfo markInfo
	{
		get { return m_markInfo; }

		set
		{
			m_markInfo = value;

			// Runs before subscribing so that the handlers of a previous mark are removed first
			// and a reused sprite does not collect duplicate subscriptions.
			ResetAnimation();

			if (m_markInfo.markType == EExtraMarkType.bonus)
				UISlotController.AnimateBonusEvent += AnimateBonus;


			if (m_markInfo.markType == EExtraMarkType.scatter)
				UISlotController.AnimateScatterEvent += AnimateScatter;
		}
	}

	public void Animate()
	{
		TweenMark.Begin(gameObject, transform.localScale);

		// Only starts a new animation when none is alive and the mark has an atlas to animate.
		if (animation == null)
			if (m_markInfo.animationInfo != null && m_markInfo.animationInfo.atlas != null)
				StartCoroutine(CreateAnimation(0, 15));
	}

	internal void AnimateExtra()
	{
		StartCoroutine(CreateAnimation(0, 15));
	}

	internal void StopAnimateExtra()
	{
		if (animation != null)
		{
			Destroy(animation.gameObject);
		}

		spriteName = m_markInfo.spriteName;
	}

	private void AnimateBonus()
	{
		if (m_markInfo.markType == EExtraMarkType.bonus)
			StartCoroutine(CreateAnimation(0, 15));
	}

	private void AnimateScatter()
	{
		if (m_markInfo.markType == EExtraMarkType.scatter)
			StartCoroutine(CreateAnimation(0, 15));
	}

	IEnumerator CreateAnimation(int interval = 0, int fps = 15)
	{
		Vector3 spacialPosition = Vector3.zero;
		UIAtlas spacialAtlas = null;
		string spacialNamePrefix = string.Empty;


		if (markInfo.markType == EExtraMarkType.wild)
		{
			Transform barabanTransform = transform.parent;

			// Another wild on this reel already built the merged animation, so this one only
			// switches to its animation frame.
			if (barabanTransform.GetComponent<UIBaraban>().haveSpacial)
			{
				spriteName = m_markInfo.animationInfo.sprite;
				yield break;
			}

			List<Transform> wildMarks = new List<Transform>(3);

		    foreach (Transform child in barabanTransform)
		    {
                if (child.GetComponent<UIBarabanSprite>() != null)
                {
                    // Only siblings with a local y strictly between -300 and 300 are counted.
                    if (child.localPosition.y < 300 &&  child.localPosition.y > -300 &&
                        child.GetComponent<UIBarabanSprite>().markInfo.markType == EExtraMarkType.wild)
                        wildMarks.Add(child);
                }
            }

		    switch (wildMarks.Count)
		    {
			    case 2:
                {
				    float avg = (wildMarks[0].localPosition.y + wildMarks[1].localPosition.y) / 2;
				    // Wilds at y 100 and 200 average 150 and get one merged animation. Wilds at
				    // -100 and 100 average 0, so spacialPosition stays zero and each plays its
				    // own.
				    if (!(avg > -15 && avg < 15))
				    {
					    spacialPosition = new Vector3(wildMarks[0].localPosition.x,avg,-1);
					    spacialAtlas = FindObjectOfType<UISlotController>().wildMAtlas;
					    spacialNamePrefix = "a_big_wild_m";
					    barabanTransform.GetComponent<UIBaraban>().haveSpacial = true;
				    }
                }
                break;

			    case 3:
                {
					spacialPosition = new Vector3(wildMarks[0].localPosition.x, (wildMarks[0].localPosition.y + wildMarks[1].localPosition.y + wildMarks[2].localPosition.y) / 3, -1);
				    spacialAtlas = FindObjectOfType<UISlotController>().wildLAtlas;
                    spacialNamePrefix = "a_big_wild_l";
                    barabanTransform.GetComponent<UIBaraban>().haveSpacial = true;
                }
                break;
		    }
		}


		if(animation!=null)
		{
			animation.interval = interval;
			animation.framesPerSecond = fps;
			animation.Restart();
			yield break;
		}

		var go = new GameObject("Animation");
		go.transform.parent = transform.parent;
		go.transform.localScale = Vector3.one;
		// A zero spacialPosition means no merged wild, so the animation sits over this symbol,
		// offset by the mark's dy.
		go.transform.localPosition = spacialPosition == Vector3.zero ? transform.localPosition + new Vector3(0, m_markInfo.animationInfo.dy, -1) : spacialPosition;

		GameObject goWipe = null;
		if(spacialAtlas!=null)
		{
			goWipe = new GameObject("Animation");
			var animationSpriteWipe = goWipe.AddComponent<UISprite>();
			goWipe.transform.parent = transform.parent;
			goWipe.transform.localScale = Vector3.one;
			goWipe.transform.localPosition = spacialPosition + new Vector3(0,0,-1);
			animationSpriteWipe.atlas = spacialNamePrefix == "a_big_wild_m" ? FindObjectOfType<UISlotController>().wipeMAtlas : FindObjectOfType<UISlotController>().wipeLAtlas;
			animation = goWipe.AddComponent<UISpriteAnimation>();
			animation.namePrefix = spacialNamePrefix == "a_big_wild_m" ? "a_wipe_m" : "a_wipe_l";
			animation.interval = interval;
			animation.framesPerSecond = fps;
			animation.Restart();
			// The wipe plays for half a second first. Meanwhile animation points at the wipe, so a
			// reset destroys it, and the main object is then discarded.
			yield return new WaitForSeconds(0.5f);
			if (goWipe == null)
			{
				Destroy(go);
				yield break;
			}
		}

		var animationSprite = go.AddComponent<UISprite>();
		animationSprite.atlas = spacialAtlas == null ? m_markInfo.animationInfo.atlas : spacialAtlas;
		// Repointing animation here lets later resets destroy the main object; the wipe is removed
		// separately below.
		animation = go.AddComponent<UISpriteAnimation>();
		
		animation.namePrefix = spacialNamePrefix == string.Empty? m_markInfo.animationInfo.prefix : spacialNamePrefix;
		animation.interval = interval;
		animation.framesPerSecond = fps;
		animation.Restart();

		yield return new WaitForSeconds(0.1f);
		// After 0.1 seconds the symbol itself switches to its animation sprite, unless the
		// animation object was destroyed meanwhile.
		if (go != null)
			spriteName = m_markInfo.animationInfo.sprite;
		yield return new WaitForSeconds(0.4f);

		Destroy(goWipe);
	}

	private void ResetAnimation()
	{
		spriteName = m_markInfo.spriteName;
		UISlotController.AnimateBonusEvent -= AnimateBonus;
		UISlotController.AnimateScatterEvent -= AnimateScatter;


		if (animation != null)
		{
			Destroy(animation.gameObject);
		}
	}

	private void OnDestroy() {
		UISlotController.AnimateBonusEvent -= AnimateBonus;
		UISlotController.AnimateScatterEvent -= AnimateScatter;
		UISlotController.OnSpinEvent -= ResetAnimation;
	}
}
