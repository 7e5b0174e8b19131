// A bowler in a tournament bracket: the character picked in the menus and the initials entered for it.
public class TournamentPlayer
{
	private BowlerData bowlerData;
	private string name;

	public TournamentPlayer( BowlerData bowlerData, string name )
	{
		this.bowlerData = bowlerData;
		this.name = name;
	}

	public BowlerData GetBowlerData()
	{
		return bowlerData;
	}

	public string GetName()
	{
		return name;
	}
}
