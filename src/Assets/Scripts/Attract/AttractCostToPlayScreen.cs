/*
 * Shows the price of a game and the frame-count label for a set time. Activate starts the
 * countdown, IsActive turns false once it runs out, and DeActivate hides the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class AttractCostToPlayScreen : MonoBehaviour 
{
	public Sprite					tenFrameLabel;
	public Sprite					threeFrameLabel;

	bool							isTimerPlaying;
	float							timer;
	bool							isActive;

	void Start ()
	{
		Text costAmount = transform.Find( "CostToPlayAmount" ).GetComponent<Text>();

		int cost = 0;
		if (Adjustables.threeFrameGame == 1)
		{
			cost = Adjustables.priceThreeFrame;
		}
		else
		{
			cost = Adjustables.pricePerPlay;
		}
		// Prices are in cents and printed as US dollars, so 150 becomes $1.50; the text is set
		// only once, here.
		costAmount.text = (((decimal) cost) / 100).ToString("C2", new CultureInfo("en-US"));

	}

	// Update is called once per frame
	void Update () 
	{
		// When the time runs out only the flag clears; the screen stays visible until DeActivate.
		if( isActive && Time.time > timer )
		{
			isActive = false;
		}
	}

	public bool IsActive()
	{
		return isActive;
	}

	public void Activate( float timeInSeconds )
	{
		gameObject.SetActive( true );

		isActive            = true;
		timer               = Time.time + timeInSeconds;

		// The frame label is chosen again on each activation.
		Image numFramesImage = transform.Find( "NumFrames" ).GetComponent<Image>();
		if (Adjustables.threeFrameGame == 1) 
		{
			numFramesImage.sprite = threeFrameLabel;
		}
		else
		{
			numFramesImage.sprite = tenFrameLabel;
		}
	}

	public void DeActivate()
	{
		gameObject.SetActive( false );
	}
}
