// Stand-in for Funplus.FunplusSession (the publisher's SDK): the signed-in account's id (fpid), session key and kind.
namespace Funplus
{
	public class FunplusSession
	{
		private readonly string _fpid;

		private readonly string _sessionKey;

		private readonly FunplusAccountType _accountType;

		public FunplusSession(string fpid, string sessionKey, FunplusAccountType accountType)
		{
			_fpid = fpid;
			_sessionKey = sessionKey;
			_accountType = accountType;
		}

		public string GetFpid()
		{
			return _fpid;
		}

		public string GetSessionKey()
		{
			return _sessionKey;
		}

		public FunplusAccountType GetAccountType()
		{
			return _accountType;
		}
	}
}
