/*
 * Fills one high-score row's child text and image elements. One Init shows rank, initials and
 * score; the other shows initials and a date. Both fetch the character icon from the
 * ResourceManager on AppManager. Child elements are looked up again on every Init call, so Init
 * must run before the row's texts are used.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================================
public class HighScoresScreenRow : MonoBehaviour
{
	Text rank;
	Text initials;
	Text score;
	Text date;
	Image avatar;

	//----------------------------------------------------------------------------------------
	public void Init( int rank, string initials, int score, string characterName )
	{
		this.rank = transform.Find("Rank").GetComponent<Text>();
		this.initials = transform.Find("Initials").GetComponent<Text>();
		this.score = transform.Find("Score").GetComponent<Text>();
		this.avatar = transform.Find("CharacterImage").GetComponent<Image>();

		// The rank gets a trailing period, so 4 shows as "4.".
		this.rank.text = rank.ToString() + ".";
		this.initials.text = initials;
		this.score.text = score.ToString();

		ResourceManager resourceManager = GameObject.Find( "AppManager" ).GetComponent<ResourceManager>();
		// The character name selects the icon sprite; whatever the ResourceManager returns is
		// assigned as is.
		Sprite avatarSprite = resourceManager.GetCharacterSprite(ResourceManager.CharacterSpriteType.ICON, characterName);
		avatar.sprite = avatarSprite;
	}

	//----------------------------------------------------------------------------------------
	public void Init ( string initials, System.DateTime date, string characterName )
	{
		this.initials = transform.Find("Initials").GetComponent<Text>();
		this.date = transform.Find("Date").GetComponent<Text>();
		this.avatar = transform.Find("CharacterImage").GetComponent<Image>();

		this.initials.text = initials;
		// Month and day are zero-padded to two digits, so month 3 and day 7 give 03/07 ahead of
		// the year.
		string dateFormat = string.Format("{0:D2}/{1:D2}/{2}", date.Month, date.Day, date.Year );
		this.date.text = dateFormat;

		ResourceManager resourceManager = GameObject.Find( "AppManager" ).GetComponent<ResourceManager>();
		Sprite avatarSprite = resourceManager.GetCharacterSprite(ResourceManager.CharacterSpriteType.ICON, characterName);
		avatar.sprite = avatarSprite;
	}
}
