/// <summary>
/// Panel to open on the alliance screen: ENone is 0 and ECommentPanel is 1.
/// </summary>
public enum EAllianceOpenPanelType
{
	ENone,
	ECommentPanel
}
