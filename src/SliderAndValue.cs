/*
 * Fills one stat row of a ship panel with a value label, a bonus label, a name label and a slider.
 * SetValue reads the current and maximum value for one of five stats from a table row by id. It
 * turns the current value and the bonus into two slider fractions and passes them to a
 * SliderValueAndAddValue component on the slider. It then names the stat through GetTypeNameById
 * and passes the id to a CVAttributeDes on the same object.
 */
using UnityEngine;

public class SliderAndValue :MonoBehaviour {

	public UILabel     		LabelValue;//数值
	public UILabel			AddLabelValue;//比拼数据
	public UISlider    		SliderValue;
	public UILabel			TypeLabel;//名称	
	/// <summary>
	/// The fraction of the maximum that the current value fills, and the fraction the bonus adds on
	/// top; their sum is kept at or below 1.
	/// </summary>
	private float			sliderValueTemp1;
	private float			sliderValueTemp2;
	void Start () {
	
	}
	
	public void SetValue(int id , ExlRow shipline , float fValue , float fTotalValue, bool isAdd = false)
	{
		// A zero or negative bonus or total returns before any label or the slider is touched.
		if (fValue <= 0 || fTotalValue <= 0) {
			return;
		}

		if (LabelValue != null) {
			if (isAdd) {			
				AddLabelValue.text = "+"+fValue;
			}
			else {
				AddLabelValue.text = "+" + fValue.ToString();
			}	
		}
		if(SliderValue != null) {
			SliderValue.value = fValue / fTotalValue;

			int currValue = 0;
			int currValueMax = 0;
			// An id outside 1 to 5 leaves both values at zero.
			switch (id) {
				//攻击
				case 1:
					currValue = (int)shipline.GetRowField(ExlField_Ship.Attack);
					currValueMax = (int)shipline.GetRowField(ExlField_Ship.Attack_Max);
					break;
				//防御
				case 2:
					currValue = (int)shipline.GetRowField(ExlField_Ship.Defense);
					currValueMax = (int)shipline.GetRowField(ExlField_Ship.Defense_Max);
					break;
				//生命
				case 3:
					currValue = (int)shipline.GetRowField(ExlField_Ship.Health);
					currValueMax = (int)shipline.GetRowField(ExlField_Ship.Health_Max);
					break;
				//速度
				case 4:
					currValue = (int)shipline.GetRowField(ExlField_Ship.Speed);
					currValueMax = (int)shipline.GetRowField(ExlField_Ship.Speed_Max);
					break;
				//负重
				case 5:	
					currValue = (int)shipline.GetRowField(ExlField_Ship.Load);
					currValueMax = (int)shipline.GetRowField(ExlField_Ship.Load_Max);
					break;
			}
			LabelValue.text = "[cee9ff]" + currValue.ToString();
			sliderValueTemp1 = (float)currValue/(float)currValueMax;
			sliderValueTemp2 = fValue/currValueMax;
			// Example: current 60, maximum 100 and bonus 50 give 0.6 and 0.5; the sum 1.1 is over
			// 1, so the bonus fraction becomes 0.4.
			if (sliderValueTemp1 + sliderValueTemp2 > 1.0f) 
				sliderValueTemp2 = 1.0f - sliderValueTemp1;
			SliderValue.value = 0;
			SliderValue.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2 ,AddLabelValue);
		}
		TypeLabel.text = GetTypeNameById(id);
		GetComponent<CVAttributeDes>().setDes(id);
	}

	//通过类型来获取名字
	private string GetTypeNameById(int id)
	{
		switch (id) {
			//攻击
			case 1:
				return ExlDataMgr.GetText(5040);
			//防御
			case 2:
				return ExlDataMgr.GetText(5042);
			//生命
			case 3:	
				return ExlDataMgr.GetText(5041);
			//速度
			case 4:
				return ExlDataMgr.GetText(5037);
			//负重
			case 5:
				return ExlDataMgr.GetText(5038);
		}	
		// Ids outside 1 to 5 get an empty name.
		return string.Empty;
	}

}
