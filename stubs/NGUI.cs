// A small working replacement for the NGUI widgets that this project's scripts use.
using System.Collections;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIAtlas
{
	public string[] spriteNames;
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;
	public float interval;
	public int framesPerSecond;
	int m_run;

	public void Restart()
	{
		StartCoroutine(Play(++m_run));
	}

	IEnumerator Play(int run)
	{
		UISprite sprite = GetComponent<UISprite>();
		string[] frames = sprite.atlas.spriteNames.Where(n => n.StartsWith(namePrefix)).OrderBy(n => n).ToArray();
		// Loops the namePrefix frames, the last for the interval too; a later Restart ends it.
		for (int i = 0; run == m_run && frames.Length > 0; i = (i + 1) % frames.Length)
		{
			sprite.spriteName = frames[i];
			yield return new WaitForSeconds(1f / framesPerSecond + (i == frames.Length - 1 ? interval : 0));
		}
	}
}
