// Replaces NGUI's UISpriteData: one sprite of an atlas, its name and size.
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";

	public int width;

	public int height;
}
