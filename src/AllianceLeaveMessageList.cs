/*
 * Fills one comment row with an avatar or alliance icon, a display name, the message text and a
 * relative timestamp. The creation time is kept so InitTime can refresh the timestamp later
 * without the comment. If the alliance icon resource is missing, the row's current texture is left
 * as it is, which matters for pooled rows.
 */
using UnityEngine;

public class AllianceLeaveMessageList : MonoBehaviour
{
	public UITexture LeaveMessageIcon;
	public UILabel LeaveMessageName;
	public UILabel LeaveMessageDesc;
	public UILabel LeaveMessageTime;
	public UISprite LeaveMessageIconBg;
	private int CreatLeaveTime;
	
	private string iconStr = "Textures/AllianceIcon/";
	private string HeadImageStr = "Textures/HeadIcons/";
	public void InitLeaveMessageList(net_pb.PBAllianceComment comment)
	{
		string icon = HeadImageStr + comment.avatar;
		
		// A positive save_alliance_id selects the alliance icon folder and hides the background
		// sprite. Otherwise the head icon is used with the background shown.
		if(comment.save_alliance_id > 0)
		{
			icon = iconStr + comment.avatar;
			if(Resources.Load(icon))
			{
				LeaveMessageIcon.mainTexture = Resources.Load(icon) as Texture;
				LeaveMessageIconBg.enabled = false;
			}
		}
		else
		{
			LeaveMessageIcon.mainTexture = Resources.Load(icon) as Texture;
			LeaveMessageIconBg.enabled = true;
		}
		
		// If the comment has an alliance tag, the name is shown as "(tag)name". Otherwise the role
		// name is used.
		if(comment.save_alliance_tag != string.Empty)
		{
			LeaveMessageName.text = "(" + comment.save_alliance_tag + ")" +comment.save_alliance_name;
		}
		else
		{
			LeaveMessageName.text = comment.save_role_name;
		}
		LeaveMessageDesc.text = comment.message;
		// Only heights of exactly 24 or 48 get trailing line breaks (two or one). Any other height
		// keeps the text unchanged.
		if (LeaveMessageDesc.height == 24)
		{
			LeaveMessageDesc.text = LeaveMessageDesc.text + "\n\n";
		}
		else if (LeaveMessageDesc.height == 48)
		{
			LeaveMessageDesc.text = LeaveMessageDesc.text + "\n";
		}
		
		CreatLeaveTime = comment.create_time;
		InitTime();
	}
	
	/// <summary>
	/// Server time is divided by 1000 before create_time is subtracted. The result picks seconds,
	/// minutes, hours or days and a singular or plural text. Example: a difference of 7500 is below
	/// 86400, and 7500/3600 = 2, so text 1815 is used with 2. A zero create_time leaves the label
	/// unchanged. A zero or negative difference shows 0 through text 1812.
	/// </summary>
	public void InitTime()
	{
		if (CreatLeaveTime == 0)
		{
			return;
		}
		long time = Game.GetServerTimeSeconds() / 1000 - CreatLeaveTime;
		if (time < 60)
		{
			if (time > 1)
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1811), time);
			}
			else if (time == 1)
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1812), time);
			}
			else
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1812),0);
			}
		}
		else if (time < 60 * 60)
		{
			time = time / 60;
			if (time > 1)
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1813), time);
			}
			else
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1814), time);
			}
		}
		else if (time < 60 * 60 * 24)
		{
			time = time / 3600;
			if (time > 1)
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1815), time);
			}
			else
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1816), time);
			}
		}
		else
		{
			time = time / (3600 * 24);
			if (time > 1)
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1817), time);
			}
			else
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1818), time);
			}
			
		}
	}
	
}
