/*
 * Shows read-only system details. Awake lays out placeholder labels. CreateMenu, after
 * base.CreateMenu, overwrites them by list index with the VersionManager version string, the OS
 * description and three I/O readouts, each read with argument 0. Back returns through
 * AdjustablesManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class MenuSystemInfo : AdjustablesMenu
{
    protected override void Awake()
    {
        base.Awake();
        
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("System Information", "Title", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemLabel("Family Guy Bowling Version 1.00", "GameVersionLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemLabel("VeltaVo, Inc.", "VeltaVoLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemLabel("OS version", "OSVersionLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemLabel("ArcadeIO version", "ArcadeIOVersionLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemLabel("ArcadeIO HW version", "ArcadeIOHWVersionLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemLabel("ArcadeIO serial", "ArcadeIOSerialLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack",  AdjustablesItem.Type.NONE, "")
        };
    }


    public override void CreateMenu()
    {
        base.CreateMenu();
        VersionManager versionManager = GameObject.Find("AppManager").GetComponent<VersionManager>();
        // SetText targets items by position, so indices 2, 5, 7, 8 and 9 must keep matching the
        // label rows in Awake. Dividers count as positions too.
        menu[2].SetText("Family Guy Bowling " + versionManager.GetVersionNumberWithLabel() + " Main Menu");
        // The prefix passed to Replace is removed from the OS description string before it is
        // shown.
        menu[5].SetText("OS version: " + Environment.OSVersion.ToString().Replace("Microsoft ", ""));
        menu[7].SetText("ArcadeIO version: " + VeltaVoIO.Version(0)); 
        menu[8].SetText("ArcadeIO HW version: " + VeltaVoIO.HwVersion(0)); 
        menu[9].SetText("ArcadeIO serial: " + VeltaVoIO.SerialNumber(0)); 
    }        
    
    public override System.Reflection.MethodInfo CreateMethod(string memberName)
    {
        return typeof(MenuSystemInfo).GetMethod(memberName);
    }

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}
