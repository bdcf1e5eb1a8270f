/*
 * Shows one mail group in a list row with its name, its total and its unread count. A click opens
 * the mail list for the same group id and argument id.
 */
using UnityEngine;

/// <summary>
/// 邮件分组界面的一条: 组名, 邮件数, 未读数; 点击打开这组的邮件列表
/// </summary>
public class MailGroupItem : MonoBehaviour
{
	public UILabel GroupNameLab;
	public UILabel CountLab;
	public UILabel NotCountLab;

	private int groupId;
	private long argId;

	public void InitGroupItem(int group, long arg)
	{
		groupId = group;
		argId = arg;
		GroupNameLab.text = ExlField_Mail.GetMailGroupName(group);
		CountLab.text = Game.MailMgr.GetGroupCountByType(group, arg).ToString();
		int notCount = Game.MailMgr.GetGroupNotCountByType(group, arg);
		NotCountLab.text = notCount.ToString();
		// The unread label is hidden when the count is zero or less.
		NotCountLab.gameObject.SetActive(notCount > 0);
	}

	void OnClick()
	{
		// Uses the group and arg saved by InitGroupItem, so InitGroupItem must run before any
		// click.
		MailUI mailUI = (MailUI)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailUI", 0);
		// 玩家和联盟的组是收件箱, 其余是报告
		mailUI.Init((int)(groupId >= (int)MailGroupType.PLAYER_GROUP ? MailEnum.InboxMail : MailEnum.ReportsMail), groupId, argId);
	}
}
