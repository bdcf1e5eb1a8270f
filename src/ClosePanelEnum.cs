public enum ClosePanelEnum{
	/// <summary>
	/// Starts at 0, so the default is closing with an effect.
	/// </summary>
	CLOSE_EFFECT = 0,//关闭有效果
	NO_CLOSE_EFFECT,
	/// <summary>
	/// Passed as the open effect of OpenCommonUIPanelBase: any value but 1 hides the panel beneath.
	/// </summary>
	HideBottomPanel,
}
