/*
 * Popup for writing an alliance comment. Every frame it removes newlines and '|' from the input
 * and enforces a 120-unit length. Characters with a code above 255 count as 2 units. Sending posts
 * the text and shows a loading indicator. On success, PostCommentUpdate forwards the comment to
 * the board object given to InitInfo.
 */
using System;
using UnityEngine;

public class AllianceLeaveMessageInput : ComponentBase
{
	public UIInput LeaveMessageInput;
	
	public UILabel LabNum;
	
	public long AllianceId;
	
	public GameObject ALeaveMessageObj;
	
	void Awake()
	{
		GameObject Resprefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
		GameObject obj = NGUITools.AddChild(gameObject, Resprefab);
		obj.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(117));	
	}
	
	void OnEnable()
	{
		Game.Instance.AlliancePostCommentSuccess += PostCommentUpdate;
	}
	
	void OnDisable()
	{
		Game.Instance.AlliancePostCommentSuccess -= PostCommentUpdate;
	}
	
	void Update()
	{
		LeaveMessageInput.value = LeaveMessageInput.value.Replace("\n", string.Empty);
		LeaveMessageInput.value = LeaveMessageInput.value.Replace("|", string.Empty);
		
		// Example: "ab" plus one character above 255 counts as 1+1+2 = 4, shown as "4/120".
		int strLen = 0;
		foreach (Char character in LeaveMessageInput.value.ToCharArray ()) 
		{
            if (Convert.ToInt32(character) > 255)
            {
                strLen = strLen + 2;
            }
            else
            {
                strLen++;
            }
		}
		
		if (strLen > 120) 
		{
			// Only one character is dropped per frame, so a long paste shrinks over several
			// frames. The counter label does not change until the length fits.
			LeaveMessageInput.value = LeaveMessageInput.value.Substring (0, LeaveMessageInput.value.Length - 1);
		} 
		else 
		{
			LabNum.text = strLen.ToString() + "/120";
		}
	}
	
	/// <summary>
	/// Must be called before a post can succeed, because PostCommentUpdate sends its message to
	/// ALeaveMessageObj.
	/// </summary>
	public void InitInfo(long AId, GameObject obj)
	{
		AllianceId = AId;
		ALeaveMessageObj = obj;
	}
	
	/// <summary>
	/// On a successful post, clears the loading indicator, closes this popup and hands the comment
	/// to the board that opened it.
	/// </summary>
	void PostCommentUpdate(net_pb.PBAllianceComment comment)
	{
		LittleLoading.Close();
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
		ALeaveMessageObj.SendMessage("PostCommentUpdate", comment);
	}
	
	void ClickMessageBtnBtn()
	{
		if(LeaveMessageInput.value != string.Empty)
		{
			// The alliance id is sent as a string, and only non-empty text is posted.
			GameSendMsg.AlliancePostComment("" + AllianceId, LeaveMessageInput.value);
			LittleLoading.Open(10.0f);
		}
	}
	
	void ClickCancelBtn()
	{
		LeaveMessageInput.value = string.Empty;
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}
}
