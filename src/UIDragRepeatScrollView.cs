/*
 * Relays NGUI press and drag events that reach this object to every UIRepeatScrollView listed in
 * scrollView, so one touch area can drive several repeat scroll views at once. Start marks the
 * component as started and then calls FindScrollView.
 */
using UnityEngine;

public class UIDragRepeatScrollView : MonoBehaviour
{
    public UIRepeatScrollView[] scrollView;
    
    [HideInInspector][SerializeField] private UIRepeatScrollView draggablePanel;
    
    private Transform mTrans;
    private UIRepeatScrollView mScroll;
    private bool mAutoFind = false;
    private bool mStarted = false;

    private void OnEnable()
    {
        mTrans = transform;
    }

    private void Start()
    {
        mStarted = true;
        FindScrollView();
    }

    private void FindScrollView()
    {
    }
    
    private void OnPress(bool pressed)
    {
        // Nothing is forwarded when the array is null, the component is disabled or its object is
        // inactive.
        if (scrollView != null && enabled && NGUITools.GetActive(gameObject))
        {
            UIRepeatScrollView scView=null;
            for (int i = 0; i < scrollView.Length;i++ )
            {
                scView = scrollView[i];
                scView.Press(pressed);
            }
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (scrollView == null || !NGUITools.GetActive(this)) return;
        for (int i = 0; i < scrollView.Length;i++ )
        {
            scrollView[i].Drag();
        }
    }

    private void OnScroll(float delta)
    {
    }

}
