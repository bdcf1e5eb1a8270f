/*
 * Locks a UI button until a required building in the main city is unlocked and at a configured
 * level. Init reads the building type and minimum level from a GameConfig row. While the button is
 * locked, Init greys the widgets, disables the toggle and button, and points the UIButtonMessage
 * at OnClickButton, remembering the original target. A click while locked shows a message; once
 * the building is open, the click restores the original target and forwards the call. Init runs
 * from both Start and OnEnable, and finished building queues are handled only while the component
 * is enabled.
 */
using UnityEngine;
using net_pb;

public class FunctionOpenCtrl : ComponentBase
{

    /// <summary>
    /// Row id in the GameConfig table; zero or below makes Init do nothing.
    /// </summary>
    public int GameConfigId;

    public Color NoOpenColor;

    public int MessageId;

    GameObject _TargetGo;
    string _TargetFunction;

    int _BuildId;
    int _level;


    UIButtonMessage _ButtonMessage;
    UIWidget[] _WidgetList;
    /// <summary>
    /// Label tint that RadioBtnState uses for the not-clicked state, roughly (0.55, 0.65, 0.71).
    /// </summary>
    Color NoClickColor = new Color(140f / 255, 166f / 255, 181f / 255);

    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        Init();
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish; 
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if (GameConfigId <= 0)
        {
            return;
        }

        if (Game.CityMgr.MainCityInfo.building_info == null)
        {
            return;
        }
        ExlRow gameConfigRow = ExlDataMgr.GameConfig.GetRowById(GameConfigId);
        if (gameConfigRow == null)
        {
            return;
        }
        // Arg1 holds the building type and Arg2 the minimum level, both parsed from text;
        // int.Parse throws if either isn't a whole number.
        _BuildId = int.Parse(gameConfigRow.GetRowField(ExlField_GameConfig.Arg1).ToString());
        _level = int.Parse(gameConfigRow.GetRowField(ExlField_GameConfig.Arg2).ToString());

        if (CheckBuildOpen())
        {
            if (CVBaseUI.Instane != null)
            {
                if (CVBaseUI.Instane.IsClickResearchBtn)
                {
                    RadioBtnState(true);
                }
                else
                {
                    RadioBtnState(false);
                }
            }

        }
        else
        {
            SetWidgetsColor(NoOpenColor);
            SetCompontEnable(false);

            _ButtonMessage = GetComponentInChild<UIButtonMessage>(gameObject);
            if (_ButtonMessage == null)
            {
                return;
            }
            // The original target is saved only when it isn't already this redirect, so a second
            // Init from OnEnable doesn't overwrite it with OnClickButton itself.
            if (_ButtonMessage.target != this.gameObject || _ButtonMessage.functionName != "OnClickButton")
            {
                _TargetGo = _ButtonMessage.target;
                _TargetFunction = _ButtonMessage.functionName;
            }
            _ButtonMessage.target = this.gameObject;
            _ButtonMessage.functionName = "OnClickButton";
        }
    }

    void OnQueueTimeFinish(QueueTimeType type)
    {
        // Any finished building queue restores color and input here, without calling
        // CheckBuildOpen.
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            SetWidgetsColor(Color.white);
            SetCompontEnable(true);
        }
    }

    private void RadioBtnState(bool active)
    {
        if (_WidgetList == null)
        {
            _WidgetList = GetComponentsInChild<UIWidget>(gameObject);
            
        }


        for (int i = 0; i < _WidgetList.Length; i++)
        {
            if (_WidgetList[i] != null)
            {
                UILabel label = _WidgetList[i].gameObject.GetComponentInChildren<UILabel>();
                UISprite sprite = _WidgetList[i].gameObject.GetComponentInChildren<UISprite>();

                // Both branches set sprites to white; only the label tint differs between active
                // and inactive.
                if (active)
                {
                    if (label != null)
                    {
                        label.color = Color.white;
                    }
                    if (sprite)
                    {
                        sprite.color = Color.white;
                    }

                }
                else
                {
                    if (label != null)
                    {
                        label.color = NoClickColor;
                    }
                    if (sprite != null)
                    {
                        sprite.color = Color.white;
                    }


                }


            }



        }
    }

    private void SetWidgetsColor(Color color)
    {
        if (_WidgetList == null)
        {
            _WidgetList = GetComponentsInChild<UIWidget>(gameObject);

        }


        for (int i = 0; i < _WidgetList.Length; i++)
        {
            if (_WidgetList[i] != null)
            {
                _WidgetList[i].color = color;
            }
        }
    }

    private void SetCompontEnable(bool enable)
    {
        // Only the toggle and button on this object itself are switched, not any on its children.
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.enabled = enable;
        }

        UIButton button = GetComponent<UIButton>();
        if(button != null)
        {
            button.enabled = enable;
        }
    }

    private bool CheckBuildOpen()
    {
        S2CBuildingInfo _buildInfo = null;
        bool isOpen = false;
        for (int i = 0; i < Game.CityMgr.MainCityInfo.building_info.Count; ++i)
        {
            _buildInfo = Game.CityMgr.MainCityInfo.building_info[i];
            // Open means some building of type _BuildId has a level of at least _level and unlock
            // above 0. For example, if level 5 is required, an unlocked level 6 building passes
            // and a locked one doesn't.
            if (_buildInfo.type == _BuildId && _buildInfo.level >= _level && _buildInfo.unlock > 0)
            {
                isOpen = true;
                break;
            }
        }
        return isOpen;
    }

    private void OnClickButton()
    {
        if (!CheckBuildOpen())
        {
            // The required level is passed as the message's argument.
            Singleton<MessageTotalMgr>.Instance.PushMessage(MessageId, false, new object[] { _level });
            return;
        }

        // Nothing was redirected if Init found the function already open, so there is no saved
        // target to forward to.
        if (_ButtonMessage == null || _TargetGo == null || string.IsNullOrEmpty(_TargetFunction))
        {
            return;
        }

        SetWidgetsColor(Color.white);
        SetCompontEnable(true);

        _ButtonMessage.target = _TargetGo;
        _ButtonMessage.functionName = _TargetFunction;

        // Forwards the click once the building is open; DontRequireReceiver avoids an error if the
        // target lacks the method.
        _TargetGo.SendMessage(_TargetFunction, SendMessageOptions.DontRequireReceiver);
    }
}
