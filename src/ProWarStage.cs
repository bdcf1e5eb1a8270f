/// <summary>
/// Miracle waring_state: 2 while the duel pair is set (MiracleActioningUI highlights it), 3 while
/// the fight is on and the loser is known (MiracleActionTitleInfo). NOT_WAR takes the number before
/// them.
/// </summary>
public enum ProWarStage
{
	NOT_WAR = 1,
	READ = 2,
	WAR = 3
}
