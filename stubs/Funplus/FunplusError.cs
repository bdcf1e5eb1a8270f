// Stand-in for Funplus.FunplusError (the publisher's SDK): the code and messages that an error callback carries.
namespace Funplus
{
	public class FunplusError
	{
		/// <summary>The code of every service that the stand-in does not offer (purchase).</summary>
		public const long NotAvailable = 9999;

		public long ErrorCode;

		public string ErrorMsg;

		public FunplusError(long errorCode, string errorMsg)
		{
			ErrorCode = errorCode;
			ErrorMsg = errorMsg;
		}

		public long GetErrorCode()
		{
			return ErrorCode;
		}

		public string GetErrorMsg()
		{
			return ErrorMsg;
		}

		public string GetErrorLocalizedMsg()
		{
			return ErrorMsg;
		}
	}
}
