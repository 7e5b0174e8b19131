/*
 * Provides one reusable editor screen for a single adjustable value of currency, integer or on/off
 * type. Awake builds three fixed item lists. CreateEditMenu then picks one by type, rewrites its
 * button labels from the given limits, stores the value's name, step, limits and default on the
 * title item, and calls CreateMenu. Every button handler acts through that title item, menuHeader,
 * so CreateEditMenu must run after Awake and before any handler. The lists are reused across
 * calls, so their labels and header hold whatever the latest call wrote.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Globalization;

public class MenuEditValue : AdjustablesMenu
{
    /// <summary>
    /// Built once in Awake. CreateEditMenu writes to fixed positions, title at 0 and value buttons
    /// from 2 on, so reordering an entry changes which label gets rewritten.
    /// </summary>
    private List<AdjustablesItem> intEditMenu;
    private List<AdjustablesItem> currencyEditMenu;
    private List<AdjustablesItem> boolEditMenu;
    /// <summary>
    /// Indexed by a 0 or 1 value, which is why bool limits and defaults must be 0 or 1.
    /// </summary>
    protected string[] OnOff = { "off", "on" };
    protected string[] AmPm = { "AM", "PM" };

    public MenuEditValue()
        : base()
    {

    }

    /// <summary>
    /// The title item of the chosen list, reused to hold the edited value's name and limits. Every
    /// handler reads or changes the value through it, and it stays null until the first
    /// CreateEditMenu call with a known type.
    /// </summary>
    private AdjustablesItem menuHeader;

    protected override void Awake()
    {
        base.Awake();

        // Positions matter: 2 is maximum, 3 plus, 4 default, 5 minus and 6 minimum, matching the
        // indices CreateEditMenu writes.
        currencyEditMenu = new List<AdjustablesItem> {
            new ItemLabel("Value Adjustments", "Title"),
            new ItemDivider(),
            new EditMenuButton("Set To Maximum", "SetMaxButton", "Set To the Maximum Value", "OnMaximum", AdjustablesItem.Type.CURRENCY),
            new EditMenuButton("+", "AddToButton", "Add to the Value Up to the Maximum", "OnAdd"),
            new EditMenuButton("Set To Default", "SetDefaultButton", "Set to the Default Value", "OnDefault", AdjustablesItem.Type.CURRENCY),
            new EditMenuButton("-", "SubtractFromButton", "Subtract From the Value Up to the Minimum", "OnSubtract", AdjustablesItem.Type.CURRENCY),
            new EditMenuButton("Set To Minimum", "SetMinButton", "Set to the Minimum Value", "OnMinimum", AdjustablesItem.Type.CURRENCY),
			new ItemDivider(),
			new EditMenuButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack")
        };

        intEditMenu = new List<AdjustablesItem> {
			new ItemLabel("Value Adjustments", "Title"),
			new ItemDivider(),
			new EditMenuButton("Set To Maximum", "SetMaxButton", "Set To the Maximum Value", "OnMaximum", AdjustablesItem.Type.INT),
			new EditMenuButton("+", "AddToButton", "Add to the Value Up to the Maximum", "OnAdd", AdjustablesItem.Type.INT),
			new EditMenuButton("Set To Default", "SetDefaultButton", "Set to the Default Value", "OnDefault", AdjustablesItem.Type.INT),
			new EditMenuButton("-", "SubtractFromButton", "Subtract From the Value Up to the Minimum", "OnSubtract", AdjustablesItem.Type.INT),
			new EditMenuButton("Set To Minimum", "SetMinButton", "Set to the Minimum Value", "OnMinimum", AdjustablesItem.Type.INT),
			new ItemDivider(),
			new EditMenuButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack")
		};

		// This list has only three value buttons, at 2 for on, 3 for default and 4 for off. On and
		// Off are wired to OnMaximum and OnMinimum, so they set Max and Min.
		boolEditMenu = new List<AdjustablesItem> {
			new ItemLabel("Value Adjustments", "Title"),
			new ItemDivider(),
			new EditMenuButton("Set To On", "SetOnButton", "Set the Value to On", "OnMaximum", AdjustablesItem.Type.BOOL),
			new EditMenuButton("Set To Default", "SetDefaultButton", "Set to the Default Value", "OnDefault", AdjustablesItem.Type.BOOL),
			new EditMenuButton("Set To Off", "SetOffButton", "Set the Value to Off", "OnMinimum", AdjustablesItem.Type.BOOL),
			new ItemDivider(),
			new EditMenuButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName)
    {
        return typeof(MenuEditValue).GetMethod(memberName);
    }

    /// <summary>
    /// A subType other than CURRENCY, INT or BOOL chooses no list. In that case the header fields
    /// below are written to whatever menuHeader a previous call left.
    /// </summary>
    public override void CreateEditMenu(string header, AdjustablesItem.Type subType, string valueName, ulong skip, ulong min, ulong max, ulong def)
    {
        // Currency amounts are in cents, so a max of 12345 shows as $123.45. A skip under 100 is
        // shown in cents: 25 reads "+25 cents", while 250 reads "+$2.50".
        if (subType == AdjustablesItem.Type.CURRENCY)
        {
            menu = currencyEditMenu;
            menuHeader = menu[0];
            menu[2].DisplayText = "Set to Maximum (" + ((decimal)max / 100).ToString("C2", new CultureInfo("en-US")) +")";
            if (skip < 100)
            {
                menu[3].DisplayText = "+" + skip.ToString() + " cents";
            }
            else
            {
                menu[3].DisplayText = "+" + ((decimal)skip / 100).ToString("C2", new CultureInfo("en-US")) + "";
            }
            menu[4].DisplayText = "Set to Default (" + ((decimal)def / 100).ToString("C2", new CultureInfo("en-US")) + ")";
            if (skip < 100)
            {
                menu[5].DisplayText = "-" + skip.ToString() + " cents";
            }
            else
            {
                menu[5].DisplayText = "-" + ((decimal)skip / 100).ToString("C2", new CultureInfo("en-US")) + "";
            }
            menu[6].DisplayText = "Set to Minimum (" + ((decimal)min / 100).ToString("C2", new CultureInfo("en-US")) + ")";
            menuHeader.ItemType = AdjustablesItem.Type.CURRENCY;
        }
        else if (subType == AdjustablesItem.Type.INT)
        {
            menu = intEditMenu;
            menuHeader = menu[0];
            menu[2].DisplayText = "Set to Maximum (" + max.ToString() + ")";
            menu[3].DisplayText = "+" + skip.ToString();
            menu[4].DisplayText = "Set to Default (" + def.ToString() + ")";
            menu[5].DisplayText = "-" + skip.ToString();
            menu[6].DisplayText = "Set to Minimum (" + min.ToString() + ")";
            menuHeader.ItemType = AdjustablesItem.Type.INT;
        }
        else if (subType == AdjustablesItem.Type.BOOL) {
            menu = boolEditMenu;
            menuHeader = menu[0];
            // The ulong limits index OnOff, so max 1 gives "Set to on" and min 0 gives "Set to
            // off". A value above 1 here throws IndexOutOfRangeException.
            menu[2].DisplayText = "Set to " + OnOff[max];
            menu[3].DisplayText = "Set to Default (" + OnOff[def] +")";
            menu[4].DisplayText = "Set to " + OnOff[min];
            menuHeader.ItemType = AdjustablesItem.Type.BOOL;
        }

        // These are written after the type branch so every list shares one header setup. The
        // caller's header replaces the title text, and OnMaximum compares against that text.
        menuHeader.DisplayText = header;
        menuHeader.AdjustableVar = valueName;
        menuHeader.Skip = skip;
        menuHeader.Min = min;
        menuHeader.Max = max;
        menuHeader.Default = def;

        // Runs last, after labels and header fields are set, so it sees the rewritten values.
        CreateMenu();
    }

    /// <summary>
    /// Max is a ulong cast to int for SetItemValue. When the header text is exactly "Sound Volume",
    /// the listener volume is also set to Max divided by 100, so 100 gives 1.0, and a click sound
    /// plays. OnDefault and OnMinimum leave the listener volume alone.
    /// </summary>
    public void OnMaximum()
    {
        menuHeader.SetItemValue((int)(menuHeader.Max));
        if (menuHeader.DisplayText == "Sound Volume") {
            AudioSource audioSource = GetComponent<AudioSource>();
            if (audioSource == null) {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            AudioListener.volume = (int)(menuHeader.Max)/100.0f;
            AudioClip testSound = (AudioClip)Resources.Load("Audio/FX/FGB_ClickSofter");
            audioSource.clip = testSound;
            audioSource.loop = false;
            GetComponent<AudioSource>().PlayOneShot(audioSource.clip, 1);
        }

    }

    public void OnDefault()
    {
        menuHeader.SetItemValue((int)menuHeader.Default);
    }

    public void OnMinimum()
    {
        menuHeader.SetItemValue((int)(menuHeader.Min));
    }

    /// <summary>
    /// The step is applied by the header item, which carries the Skip, Min and Max stored by
    /// CreateEditMenu.
    /// </summary>
    public void OnAdd()
    {
        menuHeader.IncreaseValue();
    }

    public void OnSubtract()
    {
        menuHeader.DecreaseValue();
    }


    /// <summary>
    /// Leaves the edit screen. The header keeps its last settings until the next CreateEditMenu
    /// call.
    /// </summary>
    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }




}
