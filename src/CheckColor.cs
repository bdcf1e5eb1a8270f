using UnityEngine;

public class CheckColor : MonoBehaviour {

	public Color co ;
	private string co16 = string.Empty ;
	public string outString ;
	private string labelText = string.Empty ;
	private bool isfirst = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each channel is scaled to 0–255 and truncated, so r = 0.5 gives 127, written "7F".
		co16 =((int)(co.r * 255)).ToString("X2") +((int)(co.g * 255)).ToString("X2")+((int)(co.b * 255)).ToString("X2");
		if(!isfirst)
		{
			// From the second frame the text is usually "[RRGGBB]text[-]", and the part between the
			// first ']' and the closing "[-]" is the plain text.
			string current = GetComponent<UILabel>().text;
			if (current.Length >= 11 && current[0] == '[' && current[7] == ']' && current.EndsWith("[-]"))
				labelText = current.Substring(8, current.Length - 11);
			else
				labelText = current;
		}
		else
		{
			labelText = GetComponent<UILabel>().text;
		}
		GetComponent<UILabel>().text = "[" + co16 + "]" + labelText + "[-]";
		isfirst = false;

	}
}
