/// <summary>
/// Update tip kinds: Updata_Role_Attrbute 0, Updata_Role_Boosts 1, Updata_Role_Energy 2.
/// </summary>
public static class ExlField_UpdateTip
{
	public const int Updata_Role_Attrbute = 0;
	public const int Updata_Role_Boosts = 1;
	public const int Updata_Role_Energy = 2;
}
