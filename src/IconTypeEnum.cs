/*
 * Icon categories count from ICON_COMMON at zero up to ICON_CVICON at twelve.
 */
using UnityEngine;

public enum IconTypeEnum
{
	ICON_COMMON,
	ICON_ITEM,
	ICON_ALLIANCE_GIFT,
	ICON_BUILD,
	ICON_ACADEMY,
	ICON_TROOPS,
	ICON_BUFF,
	ICON_HERO,
	ICON_TITLE,
	ICON_BIAOJI,
	ICON_EQUIP,
	ICON_QUEST,
	ICON_CVICON
}
