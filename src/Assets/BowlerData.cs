/*
 * Holds a bowler's character and throwing arm and maps between the Character enum and display
 * names. Names are looked up by enum value, so the list and the enum must stay in the same order.
 */
using System.Collections.Generic;

public class BowlerData {

	public enum ThrowArm {
		LEFT,
		RIGHT
	};
	public enum Character {
		PETER,
		LOIS,
		BRIAN,
		STEWIE,
		CHRIS,
		MEG,
		QUAGMIRE,
		CLEVELAND
	};
	Character character;
	ThrowArm handedness;
	string characterName;
    public static List<string> characterNames = new List<string>(new string[] { "Peter", "Lois", "Brian", "Stewie", "Chris", "Meg", "Quagmire", "Cleveland" });

	public BowlerData( Character bowler, ThrowArm hand )
	{
		character = bowler;
		handedness = hand;
		characterName = characterNames[(int)bowler];
	}

	public string GetName()
	{
		// When the name has no slash, IndexOf gives -1 and Substring(0) returns the whole name;
		// otherwise only the text after the first slash is kept.
		int slashIndex = characterName.IndexOf("/");
		return string.Format("{0}", characterName.Substring(slashIndex+1));
	}

	public static Character GetCharacter( string name )
	{
		// A name with no exact, case-sensitive match falls back to the first character.
		Character charIdx = Character.PETER;

		for( int i = 0; i < characterNames.Count; ++i )
		{
			if( characterNames[i] == name )
			{
				charIdx = (Character)i;
				break;
			}
		}

		return charIdx;
	}

	public Character Bowler
	{
		get{ return character;}
	}

	public ThrowArm Handedness
	{
		get{ return handedness;}
	}

	public string CharacterName
	{
		get{ return characterName;}
	}
}
