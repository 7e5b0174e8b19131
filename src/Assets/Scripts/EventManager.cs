/*
 * Routes game events by ID to listeners kept in two static dictionaries: one for parameterless
 * callbacks and one for callbacks that take an int. Each entry holds a multicast delegate.
 * Subscribing combines the new listener with whatever is stored; a missing key yields null, and
 * null plus a listener is just that listener. Triggering calls the plain listeners first, then the
 * int listeners with the value.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public static class EventManager
{
	public enum EventID
	{
		BALL_THROWN,
		COMPLETE_BACKSWING,
		GUTTER_THROWN,
		HOOK_SELECTION_CHANGED,
		MENU_COMPLETE,
		MENU_SELECTION_MADE,
		MONEY_ADDED,
		NEXT_BOWLER_UP,
		READY_TO_THROW,
		REPLAY_STARTED,
		RESET_BACKSWING,
		SPLIT_THROWN,
		START_BACKSWING,
		START_GAME,
		THROW_VELOCITY_SET,
		TIME_OUT,
		TIME_OUT_WARNING
	};

	private static Dictionary<EventID, UnityAction> events = new Dictionary<EventID, UnityAction>();
	private static Dictionary<EventID, UnityAction<int>> intEvents = new Dictionary<EventID, UnityAction<int>>();

	public static void StartListening( EventID eventID, UnityAction listener )
	{
		UnityAction current;
		events.TryGetValue( eventID, out current );
		// Adding the same listener twice makes it run twice per trigger, and it then needs two
		// StopListening calls.
		events[eventID] = current + listener;
	}

	public static void StartListening( EventID eventID, UnityAction<int> listener )
	{
		UnityAction<int> current;
		intEvents.TryGetValue( eventID, out current );
		intEvents[eventID] = current + listener;
	}

	public static void StopListening( EventID eventID, UnityAction listener )
	{
		UnityAction current;
		if ( events.TryGetValue( eventID, out current ) )
		{
			// Removing the last listener leaves a null entry, which TriggerEvent skips.
			events[eventID] = current - listener;
		}
	}

	public static void StopListening( EventID eventID, UnityAction<int> listener )
	{
		UnityAction<int> current;
		if ( intEvents.TryGetValue( eventID, out current ) )
		{
			intEvents[eventID] = current - listener;
		}
	}

	// Listeners of either form hear an event: those without a parameter just don't get its value.
	public static void TriggerEvent( EventID eventID )
	{
		TriggerEvent( eventID, 0 );
	}

	public static void TriggerEvent( EventID eventID, int value )
	{
		UnityAction action;
		UnityAction<int> intAction;

		if ( events.TryGetValue( eventID, out action ) && action != null )
		{
			action();
		}

		if ( intEvents.TryGetValue( eventID, out intAction ) && intAction != null )
		{
			intAction( value );
		}
	}
}
