/// <summary>
/// 海盗通缉服务返回的数据
/// </summary>
public class PirateServiceRespData
{
}
