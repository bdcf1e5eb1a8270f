// Replaces NGUI's UIBasicSprite: the shared base of UISprite and UITexture (the fill type).
public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced
	}

	private Type mType;

	public Type type
	{
		get
		{
			return mType;
		}
		set
		{
			mType = value;
		}
	}
}
