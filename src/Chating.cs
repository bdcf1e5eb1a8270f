/*
 * Fills and lays out one chat row from a server chat message. InitChating sets the title icon, VIP
 * label and sender name anchors, the elapsed-time label, avatar, message text and mail button, and
 * keeps the message in msm for the click handlers. InitChating2 fills a simpler row from plain
 * strings. The static getContent turns a templated message (a template id in display_content plus
 * arguments in display_param) into text. TimeGone turns an elapsed count into a localized label,
 * and InitTime reruns it from the stored _time. ResetPosition and setPosition move the photo, icon
 * background and message between two near-mirrored layouts.
 */
using System.Collections.Generic;
public class Chating : UnityEngine.MonoBehaviour
{
    public UISprite bg;
    public UnityEngine.GameObject MessageAll;
    public UnityEngine.GameObject PhotoAll;
    public UILabel Person;
    public UILabel times;
    public UILabel Message;
    public UITexture photo;
    public UITexture Titleicon;
    public UILabel Vip;
    public UnityEngine.GameObject IconBg;
    [UnityEngine.HideInInspector]
    public bool Used = true;
    public UIDragScrollView dragscrollview;
    public UnityEngine.GameObject MailBtn;
    /// <summary>
    /// Message timestamp, kept so InitTime can recompute the elapsed label later; InitChating also
    /// uses it as the GameObject's name.
    /// </summary>
    public long _time;
    /// <summary>
    /// Copied from the message in InitChating; InitChating2 leaves it at its default of 0.
    /// </summary>
    private long RoleID;

    private string vipdengji;
    private net_pb.PBChatMessage msm;
	 void Start ()
    {
	}
    private UnityEngine.Vector3 movemessage1 = new UnityEngine.Vector3(-72, 0, 0);
    private UnityEngine.Vector3 movemessage2 = new UnityEngine.Vector3(269, 0 , 0);
    private UnityEngine.Vector3 LeftDown = new UnityEngine.Vector3(0, 0, -90);
    private UnityEngine.Vector3 RightDown = new UnityEngine.Vector3(0, 0, 90);
    private UnityEngine.Vector3 ToLeft = new UnityEngine.Vector3(-3, 15, 0);
    private UnityEngine.Vector3 MessageAllLeft = new UnityEngine.Vector3(-64, 0, 0);
    private UnityEngine.Color BlueText = new UnityEngine.Color(205f/255f,233f/255f,1,1);
    private UnityEngine.Color GreenText = new UnityEngine.Color(0, 84f / 255f ,14f/255f,1);
    private UnityEngine.Vector3 SetPosition1 = new UnityEngine.Vector3(-270,0,0);
    private UnityEngine.Vector3 SetPosition2 = new UnityEngine.Vector3(3,15,0);

	 void Update ()
    {
	}
    public void InitChating(net_pb.PBChatMessage info)
    {

        // Starts from the layout used when a title is shown (Vip at 38, name at 100) with the
        // title icon and mail button hidden; the branches below adjust it.
        Titleicon.gameObject.SetActive(false);
        MailBtn.gameObject.SetActive(false);
        Person.leftAnchor.absolute = 100;
        Vip.leftAnchor.absolute = 38;
        msm = info;
        // Scans every title row and does not stop at a match, so if several rows share the id the
        // last one sets the texture. If none match, the icon stays hidden but the 38/100 offsets
        // remain.
        if (info.titleId != 0)
        {
            for (int i = 0; i < ExlDataMgr.Title.GetRowCount(); i++)
            {
                ExlRow mrow = ExlDataMgr.Title.GetRowByIndex(i);

                if (mrow != null && (int)mrow.GetRowField(ExlField_Title.TitleID) == info.titleId)
                {
                    var resurces = mrow.GetRowField(ExlField_Title.Res).ToString();
                    Titleicon.gameObject.SetActive(true);
                    Titleicon.mainTexture = GameAssetCache.LoadTexture(resurces);
                    Vip.leftAnchor.absolute = 38;
                    Person.leftAnchor.absolute = 100;
                }
            }
        }
        else
        {
            // Without a title the VIP label moves to the left edge and the name follows at 62.
            Vip.leftAnchor.absolute = 0;
            Person.leftAnchor.absolute = 62;
        }
       
        vipdengji = string.Empty;
        // When VIP is inactive or at level 0 the VIP label is hidden and the name takes its
        // anchor, so the name sits at 38 with a title or at 0 without one.
        if (info.vipActive)
        {
            if (info.vip_level == 0)
            {
                Vip.gameObject.SetActive(false);
                Person.leftAnchor.absolute = Vip.leftAnchor.absolute;
            }
            else
            {
                Vip.gameObject.SetActive(true);
                // The bracketed hex prefix is an NGUI color tag applied to the VIP text.
                Vip.text = "[ffff9a]VIP" + info.vip_level.ToString();
            }
        }
        else
        {
            Vip.gameObject.SetActive(false);
            Person.leftAnchor.absolute = Vip.leftAnchor.absolute;
        }
        // A non-empty alliance tag is shown in parentheses before the name, e.g. tag ABC and name
        // Bob give (ABC)Bob.
        if (info.aliance_tag != string.Empty)
        {
            Person.text = "(" + info.aliance_tag + ")" + info.role_name;
        }
        else
        {
            Person.text = info.role_name;
        }
             
        _time = info.time;
        name = _time.ToString();
        // Server time is divided by 1000 before the message time is subtracted, giving the value
        // TimeGone compares against 60, 3600 and 86400.
        long timegone = Game.GetServerTimeSeconds() / 1000 - _time;
        TimeGone(timegone);
        Message.text = info.content;
        RoleID = info.role_id;
        string headiconpath = "Textures/HeadIcons/" + info.avatar;
        photo.mainTexture = GameAssetCache.LoadTexture(headiconpath);

        // A positive mail_id shows the mail button and narrows the text from 500 to 460 to leave
        // room for it; the text also turns green instead of blue.
        if (info.mail_id > 0)
        {
            MailBtn.SetActive(true);
            Message.color = GreenText;
            Message.width = 460;
        }
        else
        {
            MailBtn.SetActive(false);
            Message.color = BlueText;
            Message.width = 500;
        }

        // Runs after the mail branch, so display_type 1 always ends with white text built by
        // getContent in place of the raw content.
        if (info.display_type == 1)
        {
            Message.color = UnityEngine.Color.white;
            Message.text = getContent(msm);
        }
    }

    public static string getContent(net_pb.PBChatMessage msm )
    {
        // Stays empty when display_param is empty, and also when a gift template gets neither one
        // nor two params.
        string back = string.Empty;
        if (msm.display_param.Count >=1)
        {
            // The first param may hold a '|'-separated type code and ids; a value without '|'
            // yields a one-element array.
            string[] str = msm.display_param[0].Split('|');
            // This branch always formats with three arguments and reads display_param[1] and [2],
            // so it expects at least three params.
            if (msm.display_content != null && msm.display_content.Count > 0 && msm.display_content[0] == 32)
            {
                var studyStr = new List<string>();
                if (str.Length == 1)
                {
                    studyStr.Add(msm.display_param[0]);
                    studyStr.Add(msm.display_param[1]);
                    studyStr.Add(msm.display_param[2]);
                }
                else
                {
                    // str[0] picks how the first argument is built. Example: "2|5|3" gives the
                    // building name for type 5, a space, text 2147 and 3, while params 1 and 2
                    // pass through unchanged.
                    switch (int.Parse(str[0]))
                    {
                        case 1:
                            {
                                studyStr.Add(ExlDataMgr.GetText(3966));
                                studyStr.Add(msm.display_param[1]);
                                studyStr.Add(msm.display_param[2]);
                                break;
                            }
                        case 2:
                            {
                                var name = ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(str[1]))+" "+ExlDataMgr.GetText(2147)+int.Parse(str[2]);
                                studyStr.Add(name);
                                studyStr.Add(msm.display_param[1]);
                                studyStr.Add(msm.display_param[2]);
                                break;
                            }
                        case 3:
                            {
                                int id = int.Parse(str[1]);
                                // Land ids of 35 or more are logged and replaced with 1 before the
                                // land name lookup.
                                if (id >= 35)
                                {
                                    GameDebug.Log("超了" + id, "MyDebug=");
                                    id = 1;
                                }
                                studyStr.Add(ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField(id, ExlField_WorldLand.LandName).ToString()));
                                studyStr.Add(msm.display_param[1]);
                                studyStr.Add(msm.display_param[2]);
                                break;
                            }
                        case 4:
                            {
                                studyStr.Add(ExlDataMgr.GetText(3965));
                                studyStr.Add(msm.display_param[1]);
                                studyStr.Add(msm.display_param[2]);
                                break;
                            }
                        default:
                            {
                                studyStr.Add(msm.display_param[0]);
                                studyStr.Add(msm.display_param[1]);
                                studyStr.Add(msm.display_param[2]);
                                break;
                            }
                    }

                }

                // The template text comes from display_content[0] and is filled with the three
                // arguments in order.
                back = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), studyStr.ToArray());
            }
            else if (str.Length > 1)
            {
                // With a '|' in the first param and any other template, str[1] is read as a pirate
                // faction id; the appended [-] is the NGUI tag that ends a color span.
                back = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), ExlField_PirateData.GetPirateFactionByID(int.Parse(str[1])) + "[-]");
            }
            else
            {
                // These six template ids take an alliance gift id that is turned into its name:
                // with one param the gift id is the only argument, with two the first param passes
                // through and the second is the gift id.
                if (msm.display_content[0] == 15 || msm.display_content[0] == 16 || msm.display_content[0] == 17
                    || msm.display_content[0] == 29 || msm.display_content[0] == 30 || msm.display_content[0] == 31)
                {
                    if (msm.display_param.Count == 1)
                    {
                        var giftid = !string.IsNullOrEmpty(msm.display_param[0]) ? msm.display_param[0] : string.Empty;
                        // int.Parse throws on an empty or non-numeric id.
                        giftid = ExlField_AllianceGift.GetGiftName(int.Parse(giftid));

                        back = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), giftid);
                    }
                    else if (msm.display_param.Count == 2)
                    {
                        var giftid = !string.IsNullOrEmpty(msm.display_param[1]) ? msm.display_param[1] : string.Empty;
                        giftid = ExlField_AllianceGift.GetGiftName(int.Parse(giftid));

                        back = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), msm.display_param[0], giftid);
                    }
                }
                else
                {
                    // All other templates receive every param as format arguments through
                    // FString.Format.
                    back = FString.Format(ExlField_Chatroom.GetText(msm.display_content[0]), msm.display_param.ToArray());
                }
            }
        }
        return back;
    }
    public void ClickMailBtn()
    {
        // Uses the msm kept by InitChating, sending the sender's role_id and the mail_id.
        GameSendMsg.C2SShareMail(msm.role_id, msm.mail_id);
    }
    public void InitChating2(string system, int jointime,string content)
    {
        // Fills a row from plain strings; jointime goes through the same elapsed-time path as
        // message times, and the name anchor moves to 0. RoleID, msm and _time are not set here.
        Person.text = system;
        Message.text = content;
        long timegone = Game.GetServerTimeSeconds() / 1000 - jointime;
        TimeGone(timegone);
        Vip.text = string.Empty;
        Person.leftAnchor.absolute = 0;
    }
    public void InitTime()
    {
        // Uses _time from InitChating, so the label advances as server time moves on.
        long timegone = Game.GetServerTimeSeconds() / 1000 -  _time;
        TimeGone(timegone);
    }
    private void TimeGone(long timego)
    {
        // Picks the largest whole unit below the next threshold, using integer division. E.g. 7500
        // is under 86400, becomes 7500/3600 = 2 and uses text 1815, while 90 becomes 1 and uses
        // text 1814. Values of 1 or less, including negatives, use text 1812 with 1 or 0.
        if (timego < 60)
        {
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1811),timego);
            }
            else if (timego == 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1812), timego);
            }
            else
            {
                times.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (timego < 3600)
        {
            timego /= 60;
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1813), timego);
            }
            else
            {
                times.text = string.Format(ExlDataMgr.GetText(1814), timego);
            }
        }
        else if (timego < 3600 * 24)
        {
            timego /= 3600;
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1815), timego);
            }
            else
            {
                times.text = string.Format(ExlDataMgr.GetText(1816), timego);
            }
        }
        else
        {
            timego /= 3600 * 24;
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1817), timego);
            }
            else
            {
                times.text = string.Format(ExlDataMgr.GetText(1818), timego);
            }
        }
    }
    public void ClickChating()
    {   
        // Clicks on the player's own messages do nothing; others open the profile window for the
        // sender stored in msm.
        if(RoleID>=0)
        {
            if (msm.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                return;
            }
            else
            {
                ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
                if (component == null)
                {
                    return;
                }
                RoleOtherAttrbute roleinfo = (RoleOtherAttrbute)component;
                roleinfo.InitOtherAttrbute(msm.role_id, msm.userId, true);
            }
        }
    }
    public void ResetPosition()
    {
        // Layout with the photo at x 269, the icon background rotated -90 at x -3, and the message
        // block shifted to x -64.
        PhotoAll.transform.localPosition = movemessage2;
        IconBg.transform.localEulerAngles = LeftDown;
        IconBg.transform.localPosition = ToLeft;
        MessageAll.transform.localPosition = MessageAllLeft;
    }
    public void setPosition()
    {
        // The opposite layout: photo at x -270, icon background rotated 90 at x 3, and the message
        // block at the origin.
        PhotoAll.transform.localPosition = SetPosition1;
        IconBg.transform.localEulerAngles = RightDown;
        IconBg.transform.localPosition = SetPosition2;
        MessageAll.transform.localPosition = UnityEngine.Vector3.zero;
    }
}
