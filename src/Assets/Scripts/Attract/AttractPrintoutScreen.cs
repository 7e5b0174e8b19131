/*
 * Lists the printout achievements that currently have text. Start gathers child Text components
 * whose names contain "Label" or "Value" in hierarchy order, fills label/value slots in turn for
 * each non-empty printout type, and hides the slots it does not use.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AttractPrintoutScreen : MonoBehaviour 
{
	List<Text>          labels;
	List<Text>          values;
	Sprite[]            labelSprites;

	// Use this for initialization
	void Start () 
	{
		labels = new List<Text>();
		values = new List<Text>();

		// Labels and values are paired by list index, so their children must appear in matching
		// order.
		foreach (Transform child in transform)
		{

			if (child.name.Contains("Label"))
			{
				labels.Add(child.GetComponent<Text>());
			}
			else if (child.name.Contains("Value"))
			{
				values.Add(child.GetComponent<Text>());
			}

		}


		int labelNum = 0;
		PrinterManager printerManager = GameObject.Find( "AppManager" ).GetComponent<PrinterManager>();

		if (printerManager.GetPrintoutText( PrinterManager.PrintoutType.SCORE1 ) != string.Empty) 
		{
			// A first score of exactly 300 reads as "300 game"; any other value reads like "250
			// plus".
			if( Adjustables.printedAchievementScore1 == 300 )
			{
				labels[labelNum].text = string.Format( "{0} game", Adjustables.printedAchievementScore1.ToString() );
			}
			else
			{
				labels[labelNum].text = string.Format( "{0} plus", Adjustables.printedAchievementScore1.ToString() );
			}
			values[labelNum].text = printerManager.GetPrintoutText( PrinterManager.PrintoutType.SCORE1 );
			labelNum++;
		}

		if (printerManager.GetPrintoutText( PrinterManager.PrintoutType.SCORE2 ) != string.Empty) 
		{
			labels[labelNum].text = string.Format( "{0} plus", Adjustables.printedAchievementScore2.ToString() );
			values[labelNum].text = printerManager.GetPrintoutText( PrinterManager.PrintoutType.SCORE2 );
			labelNum++;
		}

		if (printerManager.GetPrintoutText( PrinterManager.PrintoutType.SCORE3 ) != string.Empty) 
		{
			labels[labelNum].text = string.Format( "{0} plus", Adjustables.printedAchievementScore3.ToString() );
			values[labelNum].text = printerManager.GetPrintoutText( PrinterManager.PrintoutType.SCORE3 );
			labelNum++;
		}

		// Slots fill in order, so with only SCORE2 and the red pin set, those two take slots 0 and
		// 1.
		if (printerManager.GetPrintoutText( PrinterManager.PrintoutType.RED_PIN_STRIKE ) != string.Empty)
		{
			labels[labelNum].text = "Red Pin Strike";
			values[labelNum].text = printerManager.GetPrintoutText( PrinterManager.PrintoutType.RED_PIN_STRIKE );
			labelNum++;
		}


		//Do the rest of the setup
		for (int i = labelNum; i < labels.Count; ++i)
		{
			// Hides every pair after the last filled slot.
			labels[i].gameObject.SetActive(false);
			values[i].gameObject.SetActive(false);
		}
	}
}
