// The start: plays the engine's part for the project's scripts, as Unity can't run here.
using System;
using UnityEngine;

// One atlas serves all four controller slots and every mark, so its names are the only frames any
// sprite animation here can find.
UIAtlas atlas = new UIAtlas { spriteNames = new[] { "a_big_wild_m1", "a_big_wild_l1", "a_wipe_m1", "a_wipe_l1", "wild_a1", "bonus_a1" } };
UISlotController slot = new GameObject("slot").AddComponent<UISlotController>();
slot.wildMAtlas = slot.wildLAtlas = slot.wipeMAtlas = slot.wipeLAtlas = atlas;
Transform reel = new GameObject("reel").AddComponent<UIBaraban>().transform;
UIBarabanSprite[] marks = new UIBarabanSprite[3];
for (int i = 0; i < 3; i++)
{
	EExtraMarkType type = i < 2 ? EExtraMarkType.wild : EExtraMarkType.bonus;
	marks[i] = new GameObject(type + "").AddComponent<UIBarabanSprite>();
	marks[i].transform.parent = reel;
	// Marks sit at y 200, 0 and -200, so the two wilds at 200 and 0 are neighbours, the layout of
	// the tests' "m" case.
	marks[i].transform.localPosition = new Vector3(0, 200 - 200 * i, 0);
	// type + "" gives the enum name, so the wild prefix "wild_a" matches only "wild_a1" and the
	// bonus prefix only "bonus_a1".
	marks[i].markInfo = new MarkInfo { markType = type, spriteName = type + "", animationInfo = new MarkAnimationInfo { atlas = atlas, prefix = type + "_a", sprite = type + "_lit", dy = 10 } };
}

GameObject button = new GameObject("button");
BoxCollider collider = button.AddComponent<BoxCollider>();
new GameObject("sprite").AddComponent<UISprite>().transform.parent = button.transform;
new GameObject("label").AddComponent<UILabel>().transform.parent = button.transform;
button.AddComponent<UICardsButtonLocker>();
Window_GameCard window = new GameObject("window").AddComponent<Window_GameCard>();

// Runs one action, advances the stub clock a full second so the coroutines it started play out,
// then prints each reel child's height and sprite and the button's collider and widget colours.
void Step(string step, Action action)
{
	action();
	Time.Advance(1);
	Console.WriteLine(step);
	foreach (Transform child in reel)
		Console.WriteLine($"  {child.gameObject.name} at y {child.localPosition.y}: {child.GetComponent<UISprite>().spriteName}");
	Console.WriteLine($"  button: collider {collider.enabled}, {string.Join(", ", Array.ConvertAll(button.GetComponentsInChildren<UIWidget>(), w => w.color))}");
}

Step("Animate the wilds", () => { marks[0].Animate(); marks[1].Animate(); });
Step("AnimateBonus", slot.AnimateBonus);
Step("Spin", slot.Spin);
Step("StartReveal", window.StartReveal);
Step("FinishReveal", window.FinishReveal);
