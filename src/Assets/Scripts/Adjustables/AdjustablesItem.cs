/*
 * An abstract entry of the adjustables menu, tied by name to a static field given as
 * "Class.field", such as a field of Adjustables. It reads and writes that field through
 * reflection, and each write saves the class that owns it. skip, min and max let the value be
 * stepped and clamped. Subclasses supply the visuals through SetText and Create.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public abstract class AdjustablesItem 
{
	protected string[] OnOff = new string[] {"off", "on"};
	protected string[] AmPm = new string[2] {"AM", "PM"};

	public enum Type
	{
		CURRENCY,
		LONG,
		INT,
		BOOL,
		STRING,
		NONE
	}
	
	protected string displayText; //Text that will display to screen along with the value
	protected string objectName; //Name of Object in the Unity Editor
	protected Type itemType; //Type of display to create
	protected string helpText; //Text that will be display for the highlighted item
	protected string callback; //Name of callback function called when in menu item and select is pressed
	/// <summary>
	/// Must be "ClassName.fieldName" with exactly one dot, naming a public static field of a type
	/// that System.Type.GetType can find.
	/// </summary>
	protected string adjVar; //The name of the field within this class that holds the currect value.  This is a C# field name
	protected ulong skip;
	protected ulong min;
	protected ulong max;
	protected ulong def;

	public AdjustablesItem(string text, 
	         string objName, 
	         string help = "", 
	         string callbackName = "", 
	         Type itemType = Type.NONE, 
	         string adjVarString = "", 
	         ulong skip = 0, 
	         ulong min = 0, 
	         ulong max = 0, 
	         ulong def = 0)
	{
		displayText = text;
		objectName = objName;
		this.itemType = itemType;
		helpText = help;
		callback = callbackName;
		adjVar = adjVarString;
		this.min = min;
		this.max = max;
		this.def = def;
		this.skip = skip;

		isSelectable = false;
		isEditable = false;
	}

	protected virtual string GetDisplayText(string separator = " -- ")
	{
		string text = displayText;

		switch(itemType)
		{
		case Type.LONG:
		case Type.INT:
			// LONG and INT both print the value read as ulong, so a negative field value would
			// fail to convert.
			text = displayText + separator + GetFieldValue<ulong>(adjVar);
			break;
		case Type.CURRENCY:
			// Currency fields hold cents and are shown in US format with two decimals. For
			// example, 250 is shown as $2.50.
			decimal displayedCurrency = (decimal)GetFieldValue<int>(adjVar)/new decimal(100);
			text = displayText + separator + displayedCurrency.ToString("C2", new CultureInfo("en-US"));
			break;
		case Type.BOOL:
			string boolText;
			
			if(text == "New AM/PM")
			{
				// BOOL fields index a two-entry array, so the value must be 0 or 1. The "New
				// AM/PM" label shows AM or PM instead of off or on.
				boolText = AmPm[GetFieldValue<int>(adjVar)];
			}
			else
			{
				boolText = OnOff[GetFieldValue<int>(adjVar)];
			}
			
			text = displayText + separator + boolText;
			break;
		}

		return text;
	}

	protected virtual void UpdateTextByValue()
	{
	}

	/// <summary>
	/// Unlike the step methods, this redraws the text at once from the new value.
	/// </summary>
	public void SetItemValue(int value)
	{
		SetFieldValue<int>(adjVar, value);
		this.SetText(GetDisplayText());
	}

	public void IncreaseValue()
	{
		int value = GetFieldValue<int>(adjVar);
		// Steps up by skip and clamps to max. For example, 95 with skip 10 and max 100 becomes
		// 100. The ulong limits are cast to int.
		value += (int)skip;

		if(value > (int)max)
		{
			value = (int)max;
		}

		SetFieldValue<int>(adjVar, value);
		UpdateTextByValue();
	}

	public void DecreaseValue()
	{
		int value = GetFieldValue<int>(adjVar);
		// Steps down by skip and clamps to min. The text refresh is left to UpdateTextByValue,
		// which does nothing unless a subclass overrides it.
		value -= (int)skip;

		if(value < (int)min)
		{
			value = (int)min;
		}

		SetFieldValue<int>(adjVar, value);
		UpdateTextByValue();
	}

	protected void SetFieldValue<T>(string fieldName, T val)
	{
		// Unlike GetFieldValue, there is no null check here, so an unknown class or field name
		// throws.
		string[] chunks = fieldName.Split('.');
		System.Type type = System.Type.GetType(chunks[0]);
		
		FieldInfo fi = type.GetField(chunks[1]);

		fi.SetValue(null, val);

		// Saving right after the write makes each change last; only Adjustables, Audits and
		// LifetimeAudits are saved.
		switch(chunks[0])
		{
		case "Adjustables":
			Adjustables.Save();
			break;
		case "Audits":
			Audits.Save();
			break;
		case "LifetimeAudits":
			LifetimeAudits.Save();
			break;
		}
	}

	protected T GetFieldValue<T>(string fieldName)
	{
		string[] chunks = fieldName.Split('.');
		System.Type type = System.Type.GetType(chunks[0]);
		
		// An unknown class or field name yields default(T), so the display shows 0 or the first
		// array entry instead of failing.
		if(type == null)
		{
			return default(T);
		}
		
		FieldInfo fi = type.GetField(chunks[1]);
		
		if(fi == null)
		{
			return default(T);
		}
		
		// Convert.ChangeType converts the boxed static value to the requested type.
		return (T)Convert.ChangeType(fi.GetValue(null), typeof(T));
	}

	// Virtual functions
	
	public virtual void Selected()
	{
	}

	public virtual void SetHighlight(bool isHighlighted)
	{
	}

	public abstract void SetText(string text);

	public abstract GameObject Create(AdjustablesMenu owner);

	// Properties
	
	public string HelpText
	{
		get { return helpText; }
	}

	public string Callback
	{
		get { return callback; }
	}

	public bool IsEditable()
	{
		return isEditable;
	}
	
	public bool IsSelectable()
	{
		return isSelectable;
	}

	public GameObject GameObj
	{
		get { return gameObj;  }
		set { gameObj = value; }
	}

	public string DisplayText
	{
		get { return displayText;  }
		set { displayText = value; }
	}

	public Type ItemType
	{
		get { return itemType;  }
		set { itemType = value; }
	}

	public string AdjustableVar
	{
		get { return adjVar;  }
		set { adjVar = value; }
	}

	public ulong Skip
	{
		get { return skip;  }
		set { skip = value; }
	}

	public ulong Min
	{
		get { return min;  }
		set { min = value; }
	}

	public ulong Max
	{
		get { return max;  }
		set { max = value; }
	}

	public ulong Default
	{
		get { return def;  }
		set { def = value; }
	}

	// Protected members
	
	protected bool isEditable = false;
	protected bool isSelectable = false;
	protected GameObject gameObj = null;
}
