/*
 * Fills one power-up row from a PowerUp table row and chooses which click method its button sends.
 * PowerUpUI creates these items and points their UIButtonMessage at itself, so the chosen name
 * selects one of PowerUpUI's click handlers.
 */
using UnityEngine;

public class PowerUpItemUI : MonoBehaviour
{
	public UILabel LabelName;

	public UITexture TextureRes;

	public UILabel LabelContext;

	public UILabel LabelButton;

	public GameObject ShipShowObj;

	private string _JumpPrefab;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init(ExlRow line)
	{
		if (line == null)
		{
			return;
		}
		// Hidden first, so a reused item shows it again only for ID 2.
		this.ShipShowObj.SetActive(false);
		if (this.LabelName != null)
		{
			this.LabelName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PowerUp.Title).ToString());
		}
		if (this.TextureRes != null)
		{
			this.TextureRes.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_PowerUp.Res).ToString(), true, true, true);
			this.TextureRes.MakePixelPerfect();
		}
		if (this.LabelContext != null)
		{
			this.LabelContext.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PowerUp.Context).ToString());
		}
		if (this.LabelButton != null)
		{
			this.LabelButton.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PowerUp.ButtonName).ToString());
			// ID 1 maps to clickPlaneBtn, 2 to clickShipBtn, 3 to clickCarrierBtn and 4 to
			// clickTechnologyBtn. Other IDs keep the prefab's function name, and no name is set
			// when LabelButton is unassigned.
			if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 1)
			{
				base.GetComponent<UIButtonMessage>().functionName = "clickPlaneBtn";
			}
			if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 3)
			{
				base.GetComponent<UIButtonMessage>().functionName = "clickCarrierBtn";
			}
			if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 2)
			{
				this.ShipShowObj.SetActive(true);
				base.GetComponent<UIButtonMessage>().functionName = "clickShipBtn";
			}
			if (int.Parse(line.GetRowField(ExlField_PowerUp.ID).ToString()) == 4)
			{
				base.GetComponent<UIButtonMessage>().functionName = "clickTechnologyBtn";
			}
		}
		this._JumpPrefab = line.GetRowField(ExlField_PowerUp.JumpPrefab).ToString();
		// The ID is appended to the existing name, so each Init call adds another suffix.
		base.gameObject.name += line.GetRowField(ExlField_PowerUp.ID).ToString();
	}

	private void OnClickJumpPrefab()
	{
	}
}
