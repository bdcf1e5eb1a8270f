/// <summary>
/// Groups fixed service-name strings as public constants; because they are const, each value is
/// embedded into the code that uses it when that code is compiled.
/// </summary>
public class RUMServerName
{
    public const string DownLoadVersionName = "DownLoadVersionServer";
    public const string DownLoadPlanDataName = "DownLoadPlanDataServer";

    public const string FunplusSDKName = "FunplusSDKServer";

    public const string WarshipLoginName = "WarshipLoginServer";
    public const string WarshipEnterGameName = "WarshipEnterGameServer";
    public const string WarshipSocketConnect= "WarshipSocketConnect";
    public const string WarshipGetResServerList = "WarshipGetResServerList";
    public const string WarshipDownResTimeOut = "WarshipDownResTimeOut";
}
