/*
 * Cycles three header sprites loaded from Resources on a timer. Each header is shown with the
 * border for 2.75 seconds, then both images are hidden for 1 second, then the next header appears,
 * wrapping after the last.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AttractBowlingOverlay : MonoBehaviour 
{
	const float					displayTime				= 2.75f;
	const float					offTime					= 1.0f;

	List<Sprite>				headers;
	int							headerIndex;
	bool						isOn;
	/// <summary>
	/// Absolute Time.time deadline for the current on or off phase.
	/// </summary>
	float						timer;
	Image						border;
	Image						textDisplay;

	void	Awake()
	{
		headers = new List<Sprite>();

		Sprite header = Resources.Load( "Attract/FamilyGuyBowlingHeader", typeof(Sprite) ) as Sprite;
		headers.Add( header );
		header = Resources.Load( "Attract/RealBowlingPhysics", typeof(Sprite) ) as Sprite;
		headers.Add( header );
		header = Resources.Load( "Attract/AllBowlersEqualSkill", typeof(Sprite) ) as Sprite;
		headers.Add( header );

		border = GetComponent<Image>();
		textDisplay = transform.Find( "Text" ).GetComponent<Image>();

		headerIndex         = 0;
		textDisplay.sprite  = headers[ headerIndex ];
		timer               = Time.time + displayTime;
		isOn                = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if( Time.time > timer )
		{
			if( isOn )
				SetOff( );
			else
			    SetOn( );
		}

	}

	void	SetOn()
	{
		border.enabled          = true;
		textDisplay.enabled     = true;

		// The index advances before the sprite is shown, so Awake's index 0 is followed by 1, then
		// 2, then 0 again.
		headerIndex++;
		if( headerIndex >= headers.Count )
			headerIndex = 0;

		textDisplay.sprite  = headers[ headerIndex ];
		timer               = Time.time + displayTime;
		isOn                = true;
	}

	void	SetOff()
	{
		border.enabled          = false;
		textDisplay.enabled     = false;
		timer = Time.time + offTime;

		isOn = false;
	}
}
