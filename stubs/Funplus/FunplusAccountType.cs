// Stand-in for Funplus.FunplusAccountType (the publisher's SDK): the account kinds that src/FunPlus_SDK.cs names.
namespace Funplus
{
	public enum FunplusAccountType
	{
		FPAccountTypeExpress,
		FPAccountTypeEmail,
		FPAccountTypeFacebook,
		FPAccountTypeGooglePlus
	}
}
