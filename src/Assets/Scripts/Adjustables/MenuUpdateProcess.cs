using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Confirms and installs the archive MenuUpdateSelect.updateFilename from
/// MenuUpdateSelect.flashMount. It then counts down and quits so the machine can reboot.
/// </summary>
public class MenuUpdateProcess : AdjustablesMenu
{
	/// <summary>
	/// Position of the "Instructions" label in the menu list built in Awake.
	/// </summary>
	const int InstructionIndex = 2;

	enum UpdateStates
	{
		/// <summary>
		/// Flow: button press, one frame of WAIT_FOR_UPDATE, PROCESS_UPDATE, WAIT_FOR_SYNC
		/// countdown, then QUIT. Nothing moves the state out of ERROR.
		/// </summary>
		US_WAIT_FOR_BUTTON,
		US_WAIT_FOR_UPDATE,
		US_PROCESS_UPDATE,
		US_WAIT_FOR_SYNC,
		US_QUIT,
		US_ERROR
	}

	UpdateStates state;
	float second;
	int count;

	protected override void Awake()
	{
		base.Awake();

		menu = new List<AdjustablesItem>()
		{
			new ItemLabel("Update", "Title", string.Empty, string.Empty, AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemLabel("Update", "Instructions", string.Empty, string.Empty, AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Update", "UpdateButton", "Update game to this file", "OnUpdateButton", AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, string.Empty),
		};
	}

	public override void CreateMenu()
	{
		base.CreateMenu();

		string message = "Select to update to " + MenuUpdateSelect.updateFilename + " or Back to cancel";
		menu[InstructionIndex].SetText(message);

		second = 0.0f;
		// Length of the reboot countdown, in seconds.
		count = 15;
	}

	protected override void Update()
	{
		switch (state)
		{
		case UpdateStates.US_WAIT_FOR_BUTTON:
			// Menu input is handled only in this state. Once the update starts, Back and the other
			// items no longer respond.
			base.Update();
			break;
		case UpdateStates.US_WAIT_FOR_UPDATE:
			// One frame passes here so the "Please wait" text set by OnUpdateButton is drawn
			// before ProcessUpdate holds the frame for copying and unzipping.
			state = UpdateStates.US_PROCESS_UPDATE;
			break;
		case UpdateStates.US_PROCESS_UPDATE:
			try
			{
				ProcessUpdate();
			}
			catch (Exception ex)
			{
				helpText.text = string.Format("Problem occurred while trying to update: {0}", ex.Message);
				menu[InstructionIndex].SetText(string.Format("Problem occurred while trying to update: {0}", ex.Message));
				state = UpdateStates.US_ERROR;
			}
			break;
		case UpdateStates.US_WAIT_FOR_SYNC:
			// Frame time accumulates until a full second has passed, then count drops by one.
			// Starting at 15, this gives about 15 seconds before quitting.
			second += Time.deltaTime;
			if (second >= 1.0f)
			{
				second = 0.0f;
				count--;
				helpText.text = string.Format("Update complete - please wait while the machine reboots ({0})", count);
				menu[InstructionIndex].SetText(string.Format("Update complete - please wait while the machine reboots ({0})", count));
				if (count <= 0)
				{
					state = UpdateStates.US_QUIT;
				}
			}
			break;
		case UpdateStates.US_QUIT:
			helpText.text = "REBOOTING...";
			menu[InstructionIndex].SetText("REBOOTING...");
			Application.Quit();
			break;
		case UpdateStates.US_ERROR:
			//do nothing
			break;
		}
	}

	public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuUpdateProcess).GetMethod(memberName);
	}

	public void OnUpdateButton()
	{
		helpText.text = "Please wait...the machine will automatically reboot when the update is complete";
		menu[InstructionIndex].SetText("Please wait...the machine will automatically reboot when the update is complete");
		state = UpdateStates.US_WAIT_FOR_UPDATE;
	}

	public void OnBack()
	{
		AdjustablesManager.instance.GoBack();
	}

	///<Summary>
	///Target file is installed in three steps.
	///
	///1 - To a holding directory holding a copy of the current game,
	///2 - The update is unzipped over that copy and its update.sh is run if present
	///3 - The holding directory is moved to the new directory
	///
	///The running game directory is never modified
	///</Summary>
	void ProcessUpdate()
	{
		String current = Path.GetFullPath(".");
		String update = Path.GetFullPath("/home/operator/update");
		String newFingergames = Path.GetFullPath("/home/operator/new");

		try
		{
			//Delete 'update' file to new release can be moved there
			if (Directory.Exists(update))
			{
				Directory.Delete(update, true);
			}
			if (Directory.Exists(newFingergames))
			{
				Directory.Delete(newFingergames, true);
			}

			// Create a copy of the game files
			DirectoryCopy(current, update, true);

			// Unzip new release to our new directory
			String unzipArgument = "-o \"" + MenuUpdateSelect.flashMount + "/" + MenuUpdateSelect.updateFilename + "\" -d \"" + update + "\"";
			// -o overwrites the copied game files without prompting. -d extracts into the holding
			// directory.
			int retVal = SystemCall("unzip", unzipArgument);
			// Exit codes 0 to 2 are accepted. Anything higher, or -1 when SystemCall could not run
			// unzip, aborts the update.
			if (retVal < 0 || retVal > 2)
			{
				if (Directory.Exists(update))
				{
					Directory.Delete(update, true);
				}
				throw new Exception("unzip return code: " + retVal);
			}

			// if update script exist, call it
			if (File.Exists(update + "/update.sh"))
			{
				// The script is made executable, run with sh, then deleted so it is not carried
				// into the new directory. Its exit code is not checked.
				SystemCall("chmod", "+x " + update + "/update.sh");
				SystemCall("/bin/sh", update + "/update.sh");
				File.Delete(update + "/update.sh");
			}

			// move update to new location
			if (Directory.Exists(update))
			{
				// Renaming is the last step, so "new" appears only after the copy, the unzip and
				// any script have all finished.
				Directory.Move(update, newFingergames);
			}

			helpText.text = "Update complete - please wait while the machine reboots";
			menu[InstructionIndex].SetText("Update complete - please wait while the machine reboots");
			state = UpdateStates.US_WAIT_FOR_SYNC;
			// Flushes written files to disk before the countdown ends in a quit.
			SystemCall("sync", string.Empty);
			// success
		}
		catch (Exception ex)
		{
			helpText.text = string.Format("Problem occurred while trying to update: {0}", ex.Message);
			menu[InstructionIndex].SetText(string.Format("Problem occurred while trying to update: {0}", ex.Message));

			// The update failed part way through, remove the partial update directories
			try
			{
				if (Directory.Exists(newFingergames))
				{
					Directory.Delete(newFingergames, true);
				}
				if (Directory.Exists(update))
				{
					Directory.Delete(update, true);
				}
			}
			catch (Exception ex2)
			{
				Debug.Log("ex2:" + ex2.Message);
			}

			state = UpdateStates.US_ERROR;
		}
	}

	/// <summary>
	/// Recursive copy of the whole tree. Files already in the destination are overwritten.
	/// </summary>
	void DirectoryCopy(String sourceDirName, String destDirName, Boolean copySubDirs)
	{
		DirectoryInfo dir = new DirectoryInfo(sourceDirName);
		DirectoryInfo[] dirs = dir.GetDirectories();

		if (!dir.Exists)
		{
			throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
		}

		// If the destination directory doesn't exist, create it.
		if (!Directory.Exists(destDirName))
		{
			Directory.CreateDirectory(destDirName);
		}

		// Get the file contents of the directory to copy.
		FileInfo[] files = dir.GetFiles();
		foreach (FileInfo file in files)
		{
			// Create the path to the new copy of the file.
			string temppath = Path.Combine(destDirName, file.Name);

			// Copy the file.
			file.CopyTo(temppath, true);
		}

		// If copySubDirs is true, copy the subdirectories.
		if (copySubDirs)
		{
			foreach (DirectoryInfo subdir in dirs)
			{
				// Create the subdirectory.
				string temppath = Path.Combine(destDirName, subdir.Name);

				// Copy the subdirectories.
				DirectoryCopy(subdir.FullName, temppath, copySubDirs);
			}
		}
	}
	/// <summary>
	/// Runs exe and blocks the main thread until it exits. Returns its exit code, or -1 if it could
	/// not be started or threw.
	/// </summary>
	int SystemCall(String exe, String args)
	{
		int exitCode = -1;

		try
		{
			System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo(exe, args);
			procStartInfo.UseShellExecute = false;
			procStartInfo.CreateNoWindow = false;
			procStartInfo.RedirectStandardOutput = false;
			procStartInfo.RedirectStandardError = false;

			System.Diagnostics.Process proc = System.Diagnostics.Process.Start(procStartInfo);
			proc.WaitForExit();

			exitCode = proc.ExitCode;
			proc.Close();
		}
		catch (Exception e)
		{
			Debug.Log("exception caught in system(" + exe + " " + args +"): " + e.Message);
		}

		return exitCode;
	}
}
