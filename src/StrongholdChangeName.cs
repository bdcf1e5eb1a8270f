/*
 * Runs the rename screen for the player's city name. Each frame, Update cleans and measures the
 * typed name, rolls back any input that grows too wide, and enables the button once the name has
 * enough characters. Clicking sends a name check first. The check's reply opens an item window
 * whose callback sends the actual rename. The rename reply stores the new name, closes the top
 * panel and forwards the name to StrongholdUI.
 */
using System;
using UnityEngine;

public class StrongholdChangeName : ComponentBase
{
  public UIInput InputUserName;
  public UILabel ClueOnLab;
  public GameObject StrongholdUI;
  public UILabel ChangeNameInputLabel;
  public UIButton BtnAll;
  public UILabel ChangeBtnLabel;
  public GameObject CanUseFlagSpr;
  public UILabel TipsLabel;
  /// <summary>
  /// Last input that fitted the width limit; Update writes it back whenever a new value is too
  /// wide.
  /// </summary>
  string text = string.Empty;

  /// <summary>
  /// Compared against the character count (Length), while MaxInputNum is compared against the
  /// weighted width computed in Update.
  /// </summary>
  static readonly int MinInputNum = 3;
  static readonly int MaxInputNum = 12;


  void Awake()
  {
    // The rename's reply comes while the item window that sends it has hidden this screen, so it is
    // heard for the screen's whole life.
    Singleton<Game>.Instance.StrongholdChangeName += ChangeNameSuccess;
    if (ChangeNameInputLabel != null)
    {
      ChangeNameInputLabel.text = ExlDataMgr.GetText(1157);
    }
    BtnAll.isEnabled = false;
    ChangeBtnLabel.color = new Color (142f / 255f,142f / 255f,142f / 255f);
  }

  void OnEnable()
  {
    // The name check's handler is added here and removed in OnDisable so that a hidden screen never
    // reacts to it.
    Singleton<Game>.Instance.StrongholdCheckName += CheckNameSuccess;
    ClueOnLab.text = ExlDataMgr.GetText(1126);
    EventDelegate.Add(InputUserName.onChange, ChangeInput);
  }

  void OnDisable()
  {
    Singleton<Game>.Instance.StrongholdCheckName -= CheckNameSuccess;
  }

  void OnDestroy()
  {
    Singleton<Game>.Instance.StrongholdChangeName -= ChangeNameSuccess;
  }

  void ChangeInput()
  {
  }

  void Update()
  {
    string inputString = InputUserName.value;
    inputString = inputString.Replace("\n", string.Empty);
    inputString = inputString.Replace("|", string.Empty);
    inputString = inputString.Replace(" ", string.Empty);

    float totalNum = 0;

    // Characters above code 255 count as 2 and all others as 1, so "ab" plus one such character
    // gives a width of 4.
    char[] myArr = inputString.ToCharArray();
    foreach (char value in myArr)
    {
      if (Convert.ToInt32(value) > 255)
      {
        totalNum = totalNum + 2;
      }
      else
      {
        totalNum++;
      }
    }
    // Six wide characters give a width of 12 and are accepted; a seventh makes 14, so the previous
    // accepted text is restored.
    if (totalNum <= MaxInputNum)
    {
      text = inputString;
      InputUserName.value = text;
    }
    else
    {
      InputUserName.value = text;
    }
    // This tests Length, not width, so two wide characters (width 4, Length 2) still leave the
    // button disabled.
    if (InputUserName.value.Length < MinInputNum)
    {
      BtnAll.isEnabled = false;
      ChangeBtnLabel.color = new Color (142f / 255f,142f / 255f,142f / 255f);
      CanUseFlagSpr.SetActive(false);
      ClueOnLab.text = ExlDataMgr.GetText(1126);
    }
    else
    {
      // totalNum still holds the width of rejected input, so the remainder can go negative and is
      // clamped; a width of 5 shows 7.
      int Num = MaxInputNum - (int)totalNum;
      if (Num < 0)
      {
        Num = 0;
      }
      BtnAll.isEnabled = true;
      ChangeBtnLabel.color = Color.white;
      CanUseFlagSpr.SetActive(true);
      ClueOnLab.text = string.Format(ExlDataMgr.GetText(1127), Num);
    }
  }

  /// <summary>
  /// The name check passed: opens the item window with LookItemNum as its callback. If the window
  /// cannot be opened, the flow stops here and no rename is sent.
  /// </summary>
  void CheckNameSuccess()
  {
    LittleLoading.Close();
    var panel = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0) as ItemSingle;
    if (panel == null)
    {
      return;
    }
    panel.InitItemSingle(19, LookItemNum, null, ExlDataMgr.GetText(1128), 0, "Target");
  }

  void ChangeNameSuccess(string name)
  {
    LittleLoading.Close();
    Singleton<Game>.Instance.ClientRoleInfo.city_name = name;
    WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    StrongholdUI.SendMessage("ChangeNameSuccess", name, SendMessageOptions.DontRequireReceiver);
  }

  /// <summary>
  /// Only requests the check; the rename itself is sent later, from LookItemNum.
  /// </summary>
  void ClickChangeName()
  {
    if (InputUserName.value != null && InputUserName.value.Length >= MinInputNum)
    {
      LittleLoading.Open(10f);
      GameSendMsg.C2SCheckName(InputUserName.value);
    }
    else
    {
      MessageCase messageCase = new MessageCase ();
      messageCase.ShowSingleBtn(ExlDataMgr.GetText(15),null);
    }
  }

  /// <summary>
  /// Callback from the item window opened by CheckNameSuccess; it ignores msg and sends the field's
  /// current value as the new name.
  /// </summary>
  void LookItemNum(object msg)
  {
    LittleLoading.Open(10f);
    GameSendMsg.C2SChangeName(InputUserName.value);
  }
  public void ClickCloseBtn()
  {
    WorldUIMain.Instance.CloseUIWindow(0);
  }
}
