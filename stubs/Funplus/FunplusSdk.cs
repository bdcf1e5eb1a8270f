// Stand-in for Funplus.FunplusSdk (the publisher's SDK entry): Install reports success to its delegate at once.
namespace Funplus
{
	public class FunplusSdk
	{
		public interface IDelegate
		{
			void OnSdkInstallSuccess(string message);

			void OnSdkInstallError(FunplusError error);

			void OnReceiveMarketingMessage(string message);

			void OnReceiveNotificationMessage(string message);
		}

		private static readonly FunplusSdk _instance = new FunplusSdk();

		private IDelegate _delegate;

		public static FunplusSdk Instance
		{
			get { return _instance; }
		}

		public FunplusSdk SetDelegate(IDelegate sdkDelegate)
		{
			_delegate = sdkDelegate;
			return this;
		}

		/// <summary>
		/// Nothing is contacted: the app id, key and environment are not checked, and the delegate hears of success.
		/// </summary>
		public void Install(string appId, string appKey, string environment)
		{
			if (_delegate != null)
			{
				_delegate.OnSdkInstallSuccess("installed (stand-in, " + environment + ")");
			}
		}
	}
}
