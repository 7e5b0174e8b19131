/*
 * Static year, month, day, hour, minute and AM/PM fields, all starting at zero.
 */
using UnityEngine;

public class DateEntry
{
	public static int year = 0;
	public static int month = 0;
	public static int day = 0;
	public static int hour = 0;
	public static int minute = 0;
	public static int ampm = 0;
}
