/*
 * Defines three printer menus that follow one pattern: Awake builds the item list, CreateMethod
 * resolves handler names on the class, and OnBack returns through AdjustablesManager. The adjust
 * menu ties the enable flag and three achievement scores to stored settings and opens the printout
 * text editor. The audits menu shows four coupon counters. The tests menu asks the PrinterManager
 * on AppManager to print a test sheet or to reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuPrinterAdjust : AdjustablesMenu
{
    protected override void Awake()
    {
        base.Awake();
        
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Printer Adjustables", "Title", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Printer Enabled", "PrinterEnabledButton", "Enable or disable the printer (if present)", "", AdjustablesItem.Type.BOOL, "Adjustables.printerEnabled", 1, 0, 1, 0),
            new ItemButton("Score", "Score1Button", "Bowl this score to print out a prize at game end. Set to 0 to ignore", "", AdjustablesItem.Type.INT, "Adjustables.printedAchievementScore1", 1, 0, 300, 300),
            new ItemButton("Score", "Score2Button", "Bowl this score to print out a prize at game end. Set to 0 to ignore", "", AdjustablesItem.Type.INT, "Adjustables.printedAchievementScore2", 1, 0, 300, 250),
            new ItemButton("Score", "Score3Button", "Bowl this score to print out a prize at game end. Set to 0 to ignore", "", AdjustablesItem.Type.INT, "Adjustables.printedAchievementScore3", 1, 0, 300, 200),
            new ItemLabel("If multiple scores are entered, highest score achieved only will be used in printout", "ScoresInstructions", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemLabel("Setting these values to 0 will ignore them when printing out achievements at game end", "ScoresInstructions2", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Enter Printout Text", "PrintoutDataButton", "Create or edit the text to be printed based on game outcomes (ex. Red Pin)", "OnDataEntry", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, "")
        };
    }

    /// <summary>
    /// Each class passes its own type, so names resolve against its public methods, including
    /// inherited ones.
    /// </summary>
    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuPrinterAdjust).GetMethod(memberName);
	}

    /// <summary>
    /// Hands control to AdjustablesManager's data entry screen, the same call that MenuMain's
    /// OnDataEntryScreen makes.
    /// </summary>
    public void OnDataEntry()
    {
        AdjustablesManager.instance.RunDataEntryScreen();
    }

    public void OnClearPrintoutText()
    {
        PrinterManager printerManager = GameObject.Find("AppManager").GetComponent<PrinterManager>();
        printerManager.ClearPrintoutText();
    }    
    
    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}

public class MenuPrinterAudits : AdjustablesMenu
{
    protected override void Awake()
    {
        base.Awake();
        
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Ticket Audits", "Title", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemLabel("Score 1 Achievement Coupons Printed", "Coupon1Label", "", "", AdjustablesItem.Type.INT, "Audits.printerCoupon1Earned"),
            new ItemLabel("Score 2 Achievement Coupons Printed", "Coupon2Label", "", "", AdjustablesItem.Type.INT, "Audits.printerCoupon2Earned"),
            new ItemLabel("Score 3 Achievement Coupons Printed", "Coupon3Label", "", "", AdjustablesItem.Type.INT, "Audits.printerCoupon3Earned"),
            new ItemLabel("Red Pin Strike Coupons Printed", "Coupon4Label", "", "", AdjustablesItem.Type.INT, "Audits.printerCoupon4Earned"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, "")
        };
    }

    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuPrinterAudits).GetMethod(memberName);
	}

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}

public class MenuPrinterTests : AdjustablesMenu
{
    protected override void Awake()
    {
        base.Awake();
        
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Card Tests", "Title", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Printer Test", "PrinterTestButton", "Print out a test sheet", "OnPrinterTest", AdjustablesItem.Type.NONE, ""),
            new ItemButton("Reset Printer", "ResetPrinterButton", "Will reset the printer after a jam.", "OnResetPrinter", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, "")
        };
    }

    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuPrinterTests).GetMethod(memberName);
	}  

    public void OnPrinterTest()
    {
        // PrinterManager is looked up on AppManager at each press. GameObject.Find returns null
        // when no active object has that name, and GetComponent would then throw.
        PrinterManager printerManager = GameObject.Find("AppManager").GetComponent<PrinterManager>();
        printerManager.PrintTest();
    }

    public void OnResetPrinter()
    {
        PrinterManager printerManager = GameObject.Find("AppManager").GetComponent<PrinterManager>();
        printerManager.Reset();
    }

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}
