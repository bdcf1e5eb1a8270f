// Stand-in for Funplus.FunplusHelpshift (the publisher's support SDK): support is not available.
namespace Funplus
{
	public class FunplusHelpshift
	{
		private static readonly FunplusHelpshift _instance = new FunplusHelpshift();

		public static FunplusHelpshift GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// The FAQ screen has no error callback, so the "not available" answer goes to the log.
		/// </summary>
		public void ShowFAQs()
		{
			UnityEngine.Debug.Log("FunplusHelpshift.ShowFAQs: support is not available");
		}
	}
}
