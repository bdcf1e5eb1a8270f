/*
 * Component whose static Instance refers to the most recently awakened copy and can also be
 * assigned from outside. It holds a camera, a target transform, an extra view margin and a list of
 * JudgeJfInView items.
 */
using UnityEngine;
using System.Collections.Generic;

public class JudgeIfInViewCtrl : ComponentBase
{
    public Camera CameraObj;
    public float AddView;
    public Transform Target;
    List<JudgeJfInView> _RenderList;
    bool active;
    static JudgeIfInViewCtrl _instance;
    Vector3 _OldLocalPos = Vector3.zero;
    bool _CheckView = true;

    void Awake()
    {
        _instance = this;
    }
    
    void Start()
    {
        
    }

    public void Init()
    {
    }

    public static JudgeIfInViewCtrl Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public void AddViewItem(JudgeJfInView item)
    {
    }
    
    public void ProcessInVewActive()
    {
    }

    public void RemoveJudegeIfInView(JudgeJfInView view)
    {
    }
    
}
