// Stand-in for Funplus.FunplusRum (the publisher's monitoring SDK): traces are dropped, nothing is sent.
namespace Funplus
{
	public class FunplusRum
	{
		private static readonly FunplusRum _instance = new FunplusRum();

		public static FunplusRum Instance
		{
			get { return _instance; }
		}

		public void TraceServiceMonitoring(string serviceName, string httpUrl, string httpStatus, int httpLatency, int requestSize, int responseSize)
		{
		}
	}
}
