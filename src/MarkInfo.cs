/// <summary>
/// Plain data for a reel mark: its kind, its still sprite name and its animation settings.
/// </summary>
public enum EExtraMarkType
{
	none,
	wild,
	bonus,
	scatter
}

public class MarkAnimationInfo
{
	public UIAtlas atlas;
	public string prefix;
	public string sprite;
	public float dy;
}

public class MarkInfo
{
	public EExtraMarkType markType;
	public string spriteName;
	public MarkAnimationInfo animationInfo;
}
