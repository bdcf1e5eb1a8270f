/*
 * Radio-button behaviour for NGUI that swaps a child UISprite between active and inactive sprites
 * and sizes, and shows or hides a linked object. Awake applies the start state. A click either
 * toggles this one button or selects it within its group, then sends a message to the bound
 * object. Selecting a grouped button deselects the other radio buttons under the same parent.
 */
using UnityEngine;


[AddComponentMenu("NGUI/UI/Radio Button")]
[ExecuteInEditMode]
public class UIRadioButton : MonoBehaviour
{
    public bool UseForOneRadioBtn = false;//是否单独为一个组件
    public bool CanRepeatClick = false;//此按钮可复点点击
    public GameObject FunctionSendMessage = null;//这个按钮绑定的脚本
    public string FunctionName = null;//运行脚本的哪个接口
    public int SendData = 0;// 带参数
    public GameObject AttachShow = null;// 关联的对象
    public bool Startstate = false; //开始状态是否选中
    public int UnactiveScaleX = 0;//非选中状态的大小
    public int UnactiveScaleY = 0;
    public string UnactiveSprite;//非选中状态精灵的名称
    public int ActiveScaleX = 0;//选中状态的大小
    public int ActiveScaleY = 0;
    public string ActiveSprite;//选中状态精灵的名称
    public UISprite target=null;
    #region private
    bool _active = false;// 是否处于选中状态
    #endregion
    void OnEnable()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
    }
    void Awake()
    {
        if (target == null)
        {
            // Awake may run before any target is found, and Set does nothing while target is null,
            // so the lookup has to come before applying the start state.
            target = GetComponentInChildren<UISprite>();
        }
        Set(Startstate);
    }
    void OnClick()
    {
        if(UseForOneRadioBtn)
        {
            // Standalone buttons flip their state and send the new bool, not SendData.
            Set(!_active);
            if (FunctionSendMessage != null)
                FunctionSendMessage.SendMessage(FunctionName, _active, SendMessageOptions.DontRequireReceiver);
            return;
        }
        // A grouped button that is already selected ignores clicks unless CanRepeatClick is set.
        // It then resends SendData without selecting itself again.
        if(!_active || CanRepeatClick)
        {
            if(!_active)
                 Set(true);

            if (FunctionSendMessage != null)
                FunctionSendMessage.SendMessage(FunctionName, SendData, SendMessageOptions.DontRequireReceiver);
            return;
        }
    }
    public void InitRaidBtn()
    {
        Set(Startstate);
    }
    void SetActive(bool b)
    {
        _active = b;
        if (_active)
        {
            target.spriteName = ActiveSprite;
        }
        else

        {
            target.spriteName = UnactiveSprite;

        }
        target.MakePixelPerfect();

        // Sizes apply only when all four are positive; otherwise MakePixelPerfect's native sprite
        // size stays.
        if (UnactiveScaleY > 0 && UnactiveScaleX > 0 && ActiveScaleY > 0 && ActiveScaleX > 0)
        {
            target.width = _active ? ActiveScaleX : UnactiveScaleX;
            target.height = _active ? ActiveScaleY : UnactiveScaleY;
        }
        if (AttachShow != null)
            AttachShow.SetActive(b);

    }
    public void Set(bool b)
    {
        // With no target sprite, Set changes nothing, not even _active.
        if (UseForOneRadioBtn && target != null)
        {
            SetActive(b);
        }
        else if (target != null)
        {
            SetActive(b);
            if (_active)
            {
                // This includes deeper descendants but by default skips inactive objects. Siblings
                // set to false do not cascade further.
                UIRadioButton[] rbs = transform.parent.GetComponentsInChildren<UIRadioButton>();
                foreach(var rb in rbs)
                { if (rb != this)rb.Set(false); }
            }
        }
    }
}
