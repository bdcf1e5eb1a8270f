/*
 * A singleton that takes message ids, looks each one up in the Cue table, and routes it to a
 * display chosen by the row's Priority. PushMessage drops ids that have no row. It also drops ids
 * gated above the current CVBase build level, and a fixed set of ids. Notices go to
 * TipMessageMgr.ShowNotice. ProcessMsg stringifies the parameters and, per priority, shows them
 * through ActivityTipBox, TipMessageMgr or ErrorBox.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageTotalMgr : Singleton<MessageTotalMgr>
{
	/// <summary>
	/// Message ids, named by their number.
	/// </summary>
	public enum TipMessageTotal
	{
		MESSAGE_ID_15024 = 15024,
		MESSAGE_ID_16017 = 16017,
		MESSAGE_ID_16106 = 16106,
		MESSAGE_ID_16108 = 16108,
		MESSAGE_ID_19317 = 19317,
		MESSAGE_ID_120001 = 120001,
		MESSAGE_ID_120004 = 120004,
		MESSAGE_ID_120030 = 120030,
		MESSAGE_ID_120033 = 120033,
		MESSAGE_ID_120036 = 120036,
		MESSAGE_ID_127012 = 127012,
		MESSAGE_ID_127013 = 127013
	}

	public enum MessagePushType
	{
		CityCanNotBuy,
		LuckyDrawLock,
		LuckyDrawTicketLock
	}

	private List<MessageItem> _List = new List<MessageItem>();

	/// <summary>
	/// A LevelLimit of -1 means no gate. Otherwise, for example, LevelLimit 5 with CVBase at level
	/// 3 returns silently and shows nothing.
	/// </summary>
	public void PushMessage(int msgId, bool isNotice = false, params object[] paramsList)
	{
		ExlRow rowById = ExlDataMgr.Cue.GetRowById(msgId);
		int num = 0;
		int num2 = 0;
		if (rowById != null)
		{
			num2 = (int)rowById.GetRowField(ExlField_Cue.LevelLimit);
			if (num2 != -1)
			{
				num = Game.CityMgr.BuildLevel(BuildingType.CVBase);
				if (num < num2)
				{
					return;
				}
			}
		}
		else
		{
			return;
		}
		// These ids are dropped even though they have a row and pass the level gate.
		switch (msgId)
		{
		case 38:
		case 39:
		case 40:
		case 44:
		case 60:
		case 61:
		case 62:
		case 63:
		case 68:
		case 69:
		case 74:
		case 77:
		case 78:
		case 79:
		case 80:
		case 82:
		case 86:
		case 87:
		case 88:
		case 90:
		case 92:
		case 100:
		case 101:
		case 102:
		case 103:
		case 107:
		case 108:
		case 120:
		case 123:
		case 125:
		case 130:
		case 135:
		case 136:
		case 137:
		case 138:
		case 139:
		case 140:
		case 141:
		case 142:
		case 143:
		case 145:
		case 150:
		case 152:
		case 153:
		case 154:
		case 155:
			return;
		}
		// Notices skip the priority lookup entirely and only use paramsList.
		if (isNotice)
		{
			PushNotice(paramsList);
			return;
		}
		EMsgPriority rowField = EMsgPriority.ErrorCueMild;
		if (rowById != null)
		{
			// Priority is parsed from the field's string form, so the cell must hold integer text;
			// otherwise int.Parse throws.
			rowField = (EMsgPriority)int.Parse(rowById.GetRowField(ExlField_Cue.Priority).ToString());
		}
		else
		{
			ErrorBox.InitErrorBoxMild("No Error MsgId ===" + msgId);
		}
		ProcessMsg(msgId, rowById, rowField, paramsList);
	}

	/// <summary>
	/// Needs at least three parameters: text, play count, and repeat interval. With fewer it does
	/// nothing, and non-numeric count or interval text makes the parse throw.
	/// </summary>
	public void PushNotice(params object[] paramsList)
	{
		if (paramsList.Length >= 3)
		{
			Singleton<TipMessageMgr>.Instance.ShowNotice(paramsList[0].ToString(), int.Parse(paramsList[1].ToString()), float.Parse(paramsList[2].ToString()));
		}
	}

	/// <summary>
	/// Priorities with no case here, such as None, display nothing.
	/// </summary>
	private void ProcessMsg(int msgId, ExlRow line, EMsgPriority msgPriority = EMsgPriority.None, params object[] paramsList)
	{
		switch (msgPriority)
		{
		case EMsgPriority.Cue:
		{
			// Shown only once the game state is entered. It is suppressed when the Stronghold
			// level is below LevelLimit, and still shown if no Stronghold manager is found.
			int num3 = (int)line.GetRowField(ExlField_Cue.LevelLimit);
			if (!Singleton<Game>.Instance.EnterGameState)
			{
				break;
			}
			CityBuildingMgr buildingInfoByType = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
			if (null != buildingInfoByType && buildingInfoByType.BuildingInfo.level < num3)
			{
				break;
			}
			List<string> list = new List<string>();
			for (int k = 0; k < paramsList.Length; k++)
			{
				list.Add(paramsList[k].ToString());
			}
			ActivityTipBox.OpenTipBox(msgId, list);
			break;
		}
		// Passes the stringified parameters straight to TipMessageMgr with no level gate.
		case EMsgPriority.MessageCue:
		{
			List<string> list4 = new List<string>();
			for (int num = 0; num < paramsList.Length; num++)
			{
				list4.Add(paramsList[num].ToString());
			}
			Singleton<TipMessageMgr>.Instance.Show(msgId, list4);
			break;
		}
		case EMsgPriority.ErrorCueMild:
		{
			string text2 = string.Empty;
			if (line == null)
			{
				break;
			}
			List<string> list2 = new List<string>();
			for (int m = 0; m < paramsList.Length; m++)
			{
				list2.Add(paramsList[m].ToString());
			}
			if (list2 != null && list2.Count > 0)
			{
				// The array is sized to the parameter count. The ids below replace raw table ids
				// with translated names before formatting. Slots they leave null format as empty
				// text.
				string[] array = new string[list2.Count];
				int num3;
				// Expects three parameters: two Building ids turned into translated names, and a
				// third passed through. With fewer than three, the list indexing throws.
				if (msgId == -20012)
				{
					ExlRow rowById = ExlDataMgr.Building.GetRowById(int.Parse(list2[0]));
					array[0] = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Building.BuildingName).ToString());
					rowById = ExlDataMgr.Building.GetRowById(int.Parse(list2[1]));
					array[1] = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Building.BuildingName).ToString());
					array[2] = list2[2].ToString();
				}
				else if (msgId == -11021)
				{
					ExlRow rowById2 = ExlDataMgr.EmpireQuest.GetRowById(int.Parse(list2[0]));
					array[0] = ExlDataMgr.GetTranslation((string)rowById2.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
				}
				else if (msgId == -120035 || msgId == -11008)
				{
					// The first parameter is a Building id that becomes a translated name; the
					// second is passed through.
					ExlRow rowById3 = ExlDataMgr.Building.GetRowById(int.Parse(list2[0]));
					array[0] = ExlDataMgr.GetTranslation(rowById3.GetRowField(ExlField_Building.BuildingName).ToString());
					array[1] = list2[1].ToString();
				}
				else if (msgId == 224 || msgId == 225 || msgId == 226 || msgId == 227)
				{
					ExlRow rowById4 = ExlDataMgr.AirPlane.GetRowById(int.Parse(list2[0]));
					array[0] = ExlDataMgr.GetTranslation(rowById4.GetRowField(ExlField_AirPlane.PlaneName).ToString());
				}
				else if (msgId == -16107)
				{
					array[0] = ExlField_WorldBuilding.GetBuildingNameById(int.Parse(list2[0]));
				}
				else
				{
					// Ids not listed above pass their parameters through unchanged.
					for (num3 = 0; num3 < list2.Count; num3++)
					{
						array[num3] = list2[num3];
					}
				}
				string translation = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString());
				if (translation.Contains("}"))
				{
					text2 = string.Format(translation, array);
				}
			}
			else
			{
				text2 = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString());
			}
			ErrorBox.InitErrorBoxMild(text2);
			break;
		}
		// Always formats CueText with the parameters when there are any. Only -127019 passes true
		// as InitErrorBox's third argument.
		case EMsgPriority.ErrorCue:
		{
			if (line == null)
			{
				break;
			}
			string text3 = string.Empty;
			if (line == null)
			{
				break;
			}
			List<string> list3 = new List<string>();
			for (int num2 = 0; num2 < paramsList.Length; num2++)
			{
				list3.Add(paramsList[num2].ToString());
			}
			if (list3 != null && list3.Count > 0)
			{
				string[] array2 = new string[list3.Count];
				for (int i = 0; i < list3.Count; i++)
				{
					array2[i] = list3[i];
				}
				text3 = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString()), array2);
			}
			else
			{
				text3 = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString());
			}
			if (msgId == -127019)
			{
				ErrorBox.InitErrorBox(text3, false, true);
			}
			else
			{
				ErrorBox.InitErrorBox(text3, false, false);
			}
			break;
		}
		// Same gating as the Cue case, but the tip is shown through ShowTop.
		case EMsgPriority.CueTop:
		{
			int num4 = (int)line.GetRowField(ExlField_Cue.LevelLimit);
			if (!Singleton<Game>.Instance.EnterGameState)
			{
				break;
			}
			CityBuildingMgr buildingInfoByType3 = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
			if (null != buildingInfoByType3 && buildingInfoByType3.BuildingInfo.level < num4)
			{
				break;
			}
			List<string> list5 = new List<string>();
			for (int n = 0; n < paramsList.Length; n++)
			{
				list5.Add(paramsList[n].ToString());
			}
			Singleton<TipMessageMgr>.Instance.ShowTop(msgId, list5);
			break;
		}
		case EMsgPriority.Notice:
		{
			int num3 = (int)line.GetRowField(ExlField_Cue.LevelLimit);
			if (Singleton<Game>.Instance.EnterGameState)
			{
				CityBuildingMgr buildingInfoByType2 = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
				if (null == buildingInfoByType2 || buildingInfoByType2.BuildingInfo.level >= num3)
				{
					break;
				}
			}
			break;
		}
		}
	}
}
