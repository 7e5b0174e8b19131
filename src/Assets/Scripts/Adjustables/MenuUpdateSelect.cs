using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/* Directory file paths on the test bee
 * /media/flash/FingerGames_... = a zip file on the flash drive
 * /home/operator/update = the unzipped contents of the zip file
 * /home/operator/Game = current game application directory
 * /home/operator/new = new copy of the 'Game' application directory after the successful update  (move 'update' to 'new')
 */


public class MenuUpdateSelect : AdjustablesMenu
{
	///The index used to define where to start looking for update buttons text/commands to the buttons
	const int FIRST_UPDATE_BUTTON_IDX = 2;
	///The index used to know where the back button is
	const int BACK_BUTTON_IDX = 11;

	/// <summary>
	/// This assumes that the flash drive is in /media/flash/
	/// </summary>
	public static string updateFilename = String.Empty;
	public static string flashMount = "/media/flash/";

	protected override void Awake()
	{
		base.Awake();

		// Order matters: the eight update buttons must sit at indices 2 to 9 to match
		// FIRST_UPDATE_BUTTON_IDX, and Back at 11 to match BACK_BUTTON_IDX. Adding an item above
		// them shifts every lookup.
		menu = new List<AdjustablesItem>()
		{
			new ItemLabel("Choose An Update File", "Title", string.Empty, string.Empty, AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemButton("Update Button 1", "Update1Button", "Update game to this file", "OnUpdateSelectButton1", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 2", "Update2Button", "Update game to this file", "OnUpdateSelectButton2", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 3", "Update3Button", "Update game to this file", "OnUpdateSelectButton3", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 4", "Update4Button", "Update game to this file", "OnUpdateSelectButton4", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 5", "Update5Button", "Update game to this file", "OnUpdateSelectButton5", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 6", "Update6Button", "Update game to this file", "OnUpdateSelectButton6", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 7", "Update7Button", "Update game to this file", "OnUpdateSelectButton7", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update Button 8", "Update8Button", "Update game to this file", "OnUpdateSelectButton8", AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, string.Empty),
		};
	}

	public override void CreateMenu()
	{
		base.CreateMenu();

		// Cleared on every rebuild so a file picked on an earlier visit is not carried over.
		updateFilename = String.Empty;

		int buttonCount = 0;
		try
		{
			DirectoryInfo flashDirectoryInfo = new DirectoryInfo(flashMount);
			// Only the top level of the mount is searched, and the order of the returned files is
			// not guaranteed.
			FileInfo[] Files = flashDirectoryInfo.GetFiles("FGB_update*.zip");
			foreach (FileInfo file in Files)
			{
				// Files beyond the eighth get no button and cannot be chosen here.
				if (buttonCount < 8)
				{
					// The button text is the file name itself, and the select handlers read it
					// back as DisplayText.
					menu[FIRST_UPDATE_BUTTON_IDX + buttonCount].SetText(file.Name);
					buttonCount++;
				}
			}
		}
		catch (Exception ex)
		{
			// If GetFiles fails, for example with no drive mounted, buttonCount stays 0 and Back
			// becomes current below.
			Debug.Log("exception caught in UpdateSelectScript:OnEnable: " + ex.Message);
			helpText.text = "Can't access flash drive - make sure its seated correctly.  Go to main menu and come back to refresh";
		}

		//If we didn't find any update files, make the back button current
		if (buttonCount == 0)
		{
			//Make the back button the current selectable
			SetBackButtonCurrent();

			//Hide the buttons we don't need since we aren't going to them anyway
			for (; buttonCount < 8; buttonCount++)
			{
				menu[FIRST_UPDATE_BUTTON_IDX + buttonCount].GameObj.SetActive(false);
			}
		}
		else//We hit some buttons for display, hide the rest
		{
			// Hides the unused slots from buttonCount up to 7. With 3 files, indices 2 to 4 stay
			// visible and 5 to 9 are hidden.
			for (; buttonCount < 8; buttonCount++)
			{
				menu[FIRST_UPDATE_BUTTON_IDX + buttonCount].GameObj.SetActive(false);
			}
		}
	}


	public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuUpdateSelect).GetMethod(memberName);
	}

	public void OnDiagnotics()
	{
		AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.DIAGNOSTICS);
	}

	public void OnUpdateSelectButton1()
	{
		// Relies on CreateMenu having set this button's text to a file name. The static field
		// keeps the choice after this menu is replaced.
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX].DisplayText;
		Debug.Log(updateFilename);
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton2()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX+1].DisplayText;
		Debug.Log(updateFilename);
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton3()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX + 2].DisplayText;
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton4()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX + 3].DisplayText;
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton5()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX + 4].DisplayText;
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton6()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX + 5].DisplayText;
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton7()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX + 6].DisplayText;
		GotoUpdateProcess();
	}

	public void OnUpdateSelectButton8()
	{
		updateFilename = menu[FIRST_UPDATE_BUTTON_IDX + 7].DisplayText;
		GotoUpdateProcess();
	}

	void GotoUpdateProcess()
	{
		AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.UPDATE_PROCESS);
	}

	public void OnBack()
	{
		AdjustablesManager.instance.GoBack();
	}
}
