public enum ProWarStage
{
	NOT_WAR,
	READ,
	WAR
}
