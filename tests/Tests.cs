/*
 * Drives the slot scripts on the stub engine: each test adds marks as children of an empty reel,
 * fires controller or window calls, moves Time forward by hand and checks overlay sprites,
 * heights, scales and button state. The expected heights come from a mark's y plus dy 10, or from
 * the midpoint of merged wilds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test class, each test destroying all it made.
public class Tests : IDisposable
{
	readonly UISlotController slot;
	readonly Transform reel;

	public Tests()
	{
		slot = New("slot").AddComponent<UISlotController>();
		slot.wildMAtlas = Atlas("a_big_wild_m1");
		slot.wildLAtlas = Atlas("a_big_wild_l1");
		slot.wipeMAtlas = Atlas("a_wipe_m1");
		slot.wipeLAtlas = Atlas("a_wipe_l1");
		reel = New("reel").AddComponent<UIBaraban>().transform;
	}

	/// <summary>
	/// Copies the list because Destroy removes objects from it; children already destroyed with
	/// their parent read as null and are skipped.
	/// </summary>
	public void Dispose() => GameObject.all.ToList().ForEach(GameObject.Destroy);

	GameObject New(string name, Transform parent = null)
	{
		GameObject go = new(name);
		go.transform.parent = parent;
		return go;
	}

	UIAtlas Atlas(params string[] names) => new UIAtlas { spriteNames = names };

	UIBarabanSprite Mark(EExtraMarkType type, float y, bool animated = true)
	{
		GameObject go = New("mark", reel);
		go.transform.localPosition = new Vector3(5, y, 0);
		UIBarabanSprite mark = go.AddComponent<UIBarabanSprite>();
		// The atlas lists f2 before f1 plus an unmatched g1, so seeing f1 then f2 checks that
		// frames are filtered by prefix and sorted; animated false leaves the atlas null.
		mark.markInfo = new MarkInfo { markType = type, spriteName = "still", animationInfo = new MarkAnimationInfo { atlas = animated ? Atlas("f2", "f1", "g1") : null, prefix = "f", sprite = "lit", dy = 10 } };
		return mark;
	}

	UISprite[] Overlays() => reel.gameObject.GetComponentsInChildren<UISprite>().Where(s => !(s is UIBarabanSprite)).ToArray();

	float[] Heights() => Overlays().Select(o => o.transform.localPosition.y).ToArray();

	[Fact]
	public void PlacedMarkAnswersOnlyItsOwnEventUntilASpin()
	{
		UIBarabanSprite bonus = Mark(EExtraMarkType.bonus, 200);
		Mark(EExtraMarkType.scatter, 0);
		Mark(EExtraMarkType.none, -200);
		Assert.Equal("still", bonus.spriteName);
		// Setting the same info again must not double the response: AnimateBonus still gives one
		// overlay.
		bonus.markInfo = bonus.markInfo;
		slot.AnimateBonus();
		// 210 is the mark's y of 200 plus dy 10.
		Assert.Equal(new float[] { 210 }, Heights());
		slot.AnimateScatter();
		Assert.Equal(new float[] { 210, 10 }, Heights());
		Time.Advance(0.1f);
		// After Spin the bonus mark no longer answers AnimateBonus, and no overlay is left.
		slot.Spin();
		slot.AnimateBonus();
		Assert.Equal(("still", 0), (bonus.spriteName, Overlays().Length));
	}

	// Wilds at 200 and -200 stay apart.
	[Fact]
	public void WinningMarkPulsesAndGetsAnOverlayThatStepsThroughItsFrames()
	{
		UIBarabanSprite mark = Mark(EExtraMarkType.wild, 200);
		UIBarabanSprite plain = Mark(EExtraMarkType.none, 0, false);
		mark.Animate();
		plain.Animate();
		Mark(EExtraMarkType.wild, -200).Animate();
		// The plain mark has no atlas but still pulses: scale 1 plus TweenMark's 0.2.
		Assert.Equal(1.2f, plain.transform.localScale.x);
		Assert.Equal(new float[] { 210, -190 }, Heights());
		UISprite overlay = Overlays()[0];
		Assert.Equal(("f1", "still"), (overlay.spriteName, mark.spriteName));
		Time.Advance(0.1f);
		// At 0.1 s the overlay has stepped to f2 and the mark shows lit.
		Assert.Equal(("f2", "lit"), (overlay.spriteName, mark.spriteName));
		Time.Advance(0.5f);
		Assert.Equal(Vector3.one, mark.transform.localScale);
		mark.Animate();
		Assert.Equal(2, Overlays().Length);
	}

	/// <summary>
	/// Two wilds at 200 and 0 merge at their midpoint 100 with m sprites; three from 200 to -200
	/// merge at 0 with l sprites.
	/// </summary>
	[Theory]
	[InlineData("m", 100, 200, 0)]
	[InlineData("l", 0, 200, 0, -200)]
	public void AdjacentWildsMergeAfterAWipeAndAgainAfterASpin(string size, int y, params int[] ys)
	{
		UIBarabanSprite[] wilds = ys.Select(v => Mark(EExtraMarkType.wild, v)).ToArray();
		Array.ForEach(wilds, w => w.Animate());
		UISprite wipe = Assert.Single(Overlays());
		Assert.Equal(("a_wipe_" + size + "1", new Vector3(5, y, -2)), (wipe.spriteName, wipe.transform.localPosition));
		Assert.All(wilds.Skip(1), w => Assert.Equal("lit", w.spriteName));
		// By 0.55 s the big wild has joined the wipe; 0.5 s later only the big wild remains.
		Time.Advance(0.55f);
		UISprite big = Overlays().Single(o => o != wipe);
		Assert.Equal(("a_big_wild_" + size + "1", new Vector3(5, y, -1)), (big.spriteName, big.transform.localPosition));
		Time.Advance(0.5f);
		Assert.Equal(new[] { big }, Overlays());
		slot.Spin();
		Assert.Empty(Overlays());
		wilds[0].Animate();
		Assert.Single(Overlays());
		// A spin 0.55 s into a fresh animation must still leave the first wild showing still a
		// second later.
		slot.Spin();
		wilds[0].Animate();
		Time.Advance(0.55f);
		slot.Spin();
		Time.Advance(1);
		Assert.Equal("still", wilds[0].spriteName);
	}

	[Fact]
	public void StopAnimateExtraRemovesTheOverlay()
	{
		UIBarabanSprite mark = Mark(EExtraMarkType.none, 0);
		mark.AnimateExtra();
		Time.Advance(0.2f);
		Assert.Equal(("lit", 1), (mark.spriteName, Overlays().Length));
		mark.StopAnimateExtra();
		Assert.Equal(("still", 0), (mark.spriteName, Overlays().Length));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RevealLocksTheButtonAndGreysItsWidgetsLater(bool includeLabels)
	{
		GameObject button = New("button");
		BoxCollider collider = button.AddComponent<BoxCollider>();
		UISprite sprite = New("sprite", button.transform).AddComponent<UISprite>();
		UILabel label = New("label", button.transform).AddComponent<UILabel>();
		button.AddComponent<UICardsButtonLocker>().includeLabels = includeLabels;
		Window_GameCard window = New("window").AddComponent<Window_GameCard>();
		window.StartReveal();
		// At 0.2 s the collider is already off, but the greying waits until 0.22 s.
		Time.Advance(0.2f);
		Assert.Equal((false, Color.white), (collider.enabled, sprite.color));
		Time.Advance(0.02f);
		Assert.Equal((Color.gray, includeLabels ? Color.gray : Color.white), (sprite.color, label.color));
		collider.enabled = true;
		// Right after a second StartReveal, the collider enabled by hand is still on.
		window.StartReveal();
		Assert.True(collider.enabled);
		collider.enabled = false;
		window.FinishReveal();
		Assert.Equal((true, Color.gray), (collider.enabled, sprite.color));
		// 0.22 s on, a FinishReveal leaves the collider cleared by hand off and the sprite white.
		Time.Advance(0.22f);
		collider.enabled = false;
		window.FinishReveal();
		Assert.Equal((false, Color.white), (collider.enabled, sprite.color));
	}
}
