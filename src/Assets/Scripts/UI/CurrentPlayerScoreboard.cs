using UnityEngine;

// The HUD's scoreboard of the player who is up: the PlayerScore beside it, with that player's
// name, avatar and frames so far.
public class CurrentPlayerScoreboard : UIObject
{
	private PlayerScore playerScore;

	protected override void Start()
	{
		base.Start();
		playerScore = GetComponent<PlayerScore>();
	}

	public override void StartGame(int numPlayers)
	{
		// Name and avatar come with the first UpdateScores.
		playerScore.Clear();
	}

	public void UpdateScores(Bowling game)
	{
		Player player = game.CurrentPlayer;
		string characterName = player.GetBowlerData().CharacterName;
		ResourceManager resourceMgr = GameObject.Find("AppManager").GetComponent<ResourceManager>();
		playerScore.SetNameImage(resourceMgr.GetCharacterSprite(ResourceManager.CharacterSpriteType.NAME, characterName));
		playerScore.SetAvatarImage(resourceMgr.GetCharacterSprite(ResourceManager.CharacterSpriteType.ICON, characterName));

		// Redrawn from empty so a previous player's frames do not show.
		playerScore.Clear();
		// Inclusive, so the frame in play is drawn too.
		for (int frame = 0; frame <= game.CurrentFrame; frame++)
		{
			playerScore.UpdateFrame(frame, player.GetScore(frame), player.GetThrowResultsForFrame(frame));
		}
	}
}
