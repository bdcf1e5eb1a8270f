/*
 * Drives one step of the tutorial dialog: a portrait, a title and a text that is split on '#' into
 * segments the player clicks through. InitGuide loads the table row. Enabling the object clears
 * the label, waits 0.2 s, plays the row's start sound and shows the first segment. ClickDown steps
 * through the segments and, after the last one, either ends the guide and records progress or
 * hides the dialog when the table holds the row named by Next. Hide plays the end sound and
 * deactivates the object 0.1 s later through DestroyMM, which also clears the isShowMM flag that
 * OnEnable raised.
 */
using System;
using UnityEngine;

public class FreshmanGuide : MonoBehaviour
{
    public TweenAlpha TA;
    public UITexture photo;
    public UILabel title;

    public UILabel Des;
    public UISprite Bg;

    public GameObject SpriteAll;
    public TweenScale TS;

    public UIAnimationCtrl AnimationCtrl;

    public GameObject MoreText;
    public UISprite Marker;

    /// <summary>
    /// Guide table row set by InitGuide and read by PlayTweenOver, Hide and ClickDown. InitGuide
    /// must run before the 0.2 s timer started in OnEnable fires.
    /// </summary>
    private ExlRow thisline;
    private TypewriterEffect twe;
    /// <summary>
    /// Gate for ClickDown. It is false during the intro delay and again once Hide starts, and true
    /// once the first segment is shown, so clicks during either delay are dropped.
    /// </summary>
    private bool PlayTypeOver = false;
    public GameObject Heidi;
    /// <summary>
    /// True when the CVBase level is below config entry 124; the shown code uses it only to decide
    /// whether Heidi is visible.
    /// </summary>
    bool HaveBlock = false;

    /// <summary>
    /// Carries Hide's send argument across the Invoke delay to DestroyMM, which reads it and clears
    /// it.
    /// </summary>
    bool SendForNest = false;

    /// <summary>
    /// AllDesCount is the number of segments from the last ShowMM; ThisDesCount indexes the segment
    /// on screen.
    /// </summary>
    private int AllDesCount;
    private int ThisDesCount = 0;
    /// <summary>
    /// Ten fixed slots for text segments. ShowMM fills slots 0 to n-1 and does not clear the slots
    /// after them.
    /// </summary>
    string[] AllDes = new string[10];

    private void Awake()
    {
        MoreText.SetActive(false);
        twe = Des.gameObject.GetComponent<TypewriterEffect>();
        AnimationCtrl.SetDepth(50);
        // Typing speed comes from config entry 45, parsed as an integer.
        twe.charsPerSecond = int.Parse(ExlField_GameConfig.GetArg1(45).ToString());

        int t = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (t < int.Parse(ExlField_GameConfig.GetArg1(124)))
        {
            HaveBlock = true;
        }
        else
        {
            HaveBlock = false;
        }
        Heidi.SetActive(HaveBlock);
    }

    private void OnEnable()
    {
        PlayTypeOver = false;
        // Marks the dialog as showing on the guide manager; DestroyMM clears it.
        UIGuideMgr.Instance.isShowMM = true;

        PlayTween();
    }

    /// <summary>
    /// When the label is not blank, finds the last filled slot of AllDes, meaning a non-empty entry
    /// whose next slot is null. For guides 1–5, 8 and 11 at detail 0 it then sends that guide's
    /// fixed step code. It shows MoreText only if PlayTypeOver is true. Example: text "a#b" fills
    /// slots 0 and 1, so the check matches once, at i = 1.
    /// </summary>
    public void FinishType()//让当前字段文字立即显示
    {
        for (int i = 0; i < AllDes.Length; i++)
        {
            if (Des.text.ToString().Trim() == string.Empty)
                break;
            if (AllDes[i] != null && AllDes[i] != string.Empty && AllDes[i + 1] == null)
            {
                if (UIGuideMgr.Instance.GuideId == 1 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 9);
                }
                if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 13);
                }
                if (UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 21);
                }
                if (UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 25);
                }
                if (UIGuideMgr.Instance.GuideId == 5 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 27);
                }
                if (UIGuideMgr.Instance.GuideId == 8 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 29);
                }
                if (UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.GuidetailID == 0)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 31);
                }
            }
        }
        MoreText.SetActive(PlayTypeOver);
    }

    /// <summary>
    /// Start runs once in the object's life, unlike OnEnable, so enabling the dialog again does not
    /// resend these step codes for guides 1–4.
    /// </summary>
    void Start()
    {
        if (UIGuideMgr.Instance.GuideId == 1 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 7);
        }
        if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 11);
        }
        if (UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 19);
        }
        if (UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 23);
        }
    }
    void Update()
    {
        SetBgHight();
    }

    /// <summary>
    /// Keeps the background 45 units taller than the text once the text is taller than 120, and at
    /// 169 otherwise. For example, a 200-high label gives a 245-high background. Each value is
    /// checked first, so the height is written only when it changes.
    /// </summary>
    void SetBgHight()
    { 
        if(Des.height > 120)
        {
            if (Bg.height != Des.height + 45)
                Bg.height = Des.height + 45;
        }
        else
        {
            if (Bg.height != 169)
                Bg.height = 169;
        }
    }
    public void Show()
    {

    }
    /// <summary>
    /// Does nothing when the object is already inactive. An OverSound of "0" means no sound.
    /// Deactivation waits 0.1 s, and send decides whether DestroyMM then calls Game.C2CGuide.
    /// </summary>
    public void Hide(bool send = true)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        GameDebug.Log("开始隐藏半身像", "MyDebug=");
        string SoundName = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (SoundName != "0")
        {
            AudioClip audio = GameAssetCache.LoadAudioClip(SoundName, false, true, true);
            if (audio != null)
                BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
        }
        PlayTypeOver = false;
        SendForNest = send;
        // DestroyMM is invoked by name, so renaming that method makes this call find nothing.
        Invoke("DestroyMM", 0.1f);
    }
    /// <summary>
    /// 销毁半身像
    /// </summary>
    public void DestroyMM()
    {
        PlayTypeOver = true;
        GameDebug.Log("隐藏半身像", "MyDebug=");
        UIGuideMgr.Instance.isShowMM = false;
        // Guide 13 outside the world view goes to judgeType(13, 80) instead of Game.C2CGuide, and
        // SendForNest keeps its value in that branch.
        if (UIGuideMgr.Instance.GuideId == 13 && !WorldUIMain.Instance.isInWorld)
        {
            UIGuideMgr.Instance.judgeType(13, 80);
        }
        else
        {
            if (SendForNest)
            {
                SendForNest = false;
                Game.C2CGuide();
            }
        }
        gameObject.SetActive(false);
    }
    private void PlayTween()
    {
        // Sets the label to a single space, which FinishType still treats as blank after Trim,
        // then calls PlayTweenOver by name after 0.2 s.
        Des.text = " ";
        Invoke("PlayTweenOver", 0.2f);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitGuide(ExlRow line)
    {
        thisline = line;
        ShowMM(line);
    }
    /// <summary>
    /// 刷新Lable
    /// </summary>
    private void ShowDes(string text)
    {
        // MoreText stays hidden for the new segment until FinishType shows it.
        Des.text = text;
        twe.ReSetText();
        twe.Finish();
        MoreText.SetActive(false);
    }
    /// <summary>
    /// 执行半身像初始化
    /// </summary>
    private void ShowMM(ExlRow line)
    {

        string ResName = line.GetRowField(ExlField_GuideDetail.BodyRes).ToString();
        photo.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + ResName, true, true, true);
        photo.MakePixelPerfect();
        title.text = line.GetRowField(ExlField_GuideDetail.Title).ToString(); ;
        string MyDes = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString());
        // Segments are separated by '#'. Text "a#b#c" gives three, with AllDesCount 3 and
        // ThisDesCount back at 0.
        string[] Try = MyDes.Split('#');
        for (int i = 0; i < Try.Length; i++)
        {
            AllDes[i] = Try[i];
        }
        ThisDesCount = 0;
        AllDesCount = Try.Length;
    }

    public void PlayTweenOver()
    {
        // A StartSound of "0" means no sound, and a clip that fails to load is skipped.
        string SoundName = thisline.GetRowField(ExlField_GuideDetail.StartSound).ToString();
        if (SoundName != "0")
        {
            AudioClip audio = GameAssetCache.LoadAudioClip(SoundName, false, true, true);
            if (audio != null)
                BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
        }
        PlayTweenOver2();
    }

    /// <summary>
    /// Flips the marker's visibility on each call.
    /// </summary>
    void SetMarker()
    {
        if (Marker.enabled == true)
        {
            Marker.enabled = false;
        }
        else
        {
            Marker.enabled = true;
        }
    }
    public void PlayTweenOver2()
    {
        // Opens ClickDown and sends the step code for guides 1–4 at detail 0 before the first
        // segment appears.
        PlayTypeOver = true;
        if (UIGuideMgr.Instance.GuideId == 1 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 8);
        }
        if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 12);
        }
        if (UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 20);
        }
        if (UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(-1, 24);
        }

        ShowDes(AllDes[0]);
    }

    public void ClickDown()
    {
        if (!PlayTypeOver)
        {
            return;
        }

        // Example: with three segments, the first two clicks show segments 1 and 2. The third
        // click makes the count 3, which falls through to the Next handling.
        ThisDesCount++;
        if (ThisDesCount < AllDesCount)
        {
            ShowDes(AllDes[ThisDesCount]);
            return;
        }

        // A Next of -1 ends this guide.
        int Next = (int)thisline.GetRowField(ExlField_GuideDetail.Next);
        if (Next == -1)
        {
            // Guide 11 calls SendArmy when the manager's ISGuideforExit check passes.
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.ISGuideforExit())
                UIGuideMgr.Instance.SendArmy();
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.settype(false);
            // Hide runs with send true, so Game.C2CGuide follows 0.1 s after AddGuide, judge and
            // pushOutLevelup have already run in this call.
            Hide();

            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);//更新玩家引导步骤
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }
        else//显示下一条
        {
            // Scans every detail row for one in the same guide whose ID equals Next and hides the
            // dialog when it is found. If no row matches, the click changes nothing on screen.
            int GuideId = (int)thisline.GetRowField(ExlField_GuideDetail.Guide);
            for (int i = 0; i < ExlDataMgr.GuideDetail.GetRowCount(); i++)
            {
                ExlRow line = ExlDataMgr.GuideDetail.GetRowByIndex(i);
                if (line != null)
                {
                    if ((int)line.GetRowField(ExlField_GuideDetail.Guide) == GuideId)
                    {
                        if ((int)line.GetRowField(ExlField_GuideDetail.ID) == Next)
                        {
                            Hide();
                        }
                    }
                }
            }
        }
    }
}
