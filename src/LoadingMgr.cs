/// <summary>
/// Shared singleton holding the name of the next scene to load.
/// </summary>
public class LoadingMgr : Singleton<LoadingMgr>
{
	private string _NextScene;

	public string NextScene
	{
		get
		{
			return _NextScene;
		}
		set
		{
			_NextScene = value;
		}
	}
}
