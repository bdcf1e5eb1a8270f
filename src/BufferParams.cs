using UnityEngine;

/// <summary>
/// One pooled effect instance. Working marks a slot as in use, and a false slot may be handed out
/// again.
/// </summary>
public class BufferParams
{
    public bool Working;        //是否正在运行
    public int BufferId;        //Buffer Id
    public int EffectType;      //效果类型
    public string Resource;     //资源ID或者值 ，唯一不会变化
    public string BufferParams1;//备用参数1
    public string BufferParams2;//备用参数2
    public string BufferParams3;//备用参数3
    public EffectCtl EffectCtrl;
    public float BeginTime;     //Buffer开始时间
    public float RunTime;       //已运行时间
    public float MinTime;       //最小时间
    public float MaxTime;       //最大时间
}
