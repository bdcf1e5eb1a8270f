/// <summary>
/// 点击特效播放完的回调
/// </summary>
public delegate void OnClickEffectCallback();
