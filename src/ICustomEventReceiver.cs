using UnityEngine;

/// <summary>
/// Interface for an object listening and receiving an event.
/// </summary>
public interface ICustomEventReceiver
{
	/// <summary>
	/// Checks for illegal custom events. Necessary to make sucessfully callbacks
	/// to functions like "CustomEvents" and has to be called by subscribing functions.
	/// </summary>
	void CheckForIllegalCustomEvents();
	
	/// <summary>
	/// This callback forwards any events fired via SendMessage to the "ReceiveEvent".
	/// </summary>
	void ReceiveEvent(string customEventName);
	
	/// <summary>
	/// Subscribes to a certain custom event.
	/// </summary>
	/// <param name='customEventName'>
	/// Custom event name.
	/// </param>
	bool SubscribesToEvent(string customEventName);
	
	/// <summary>
	/// Registers a certain object to receive events. This is required due to stability.
	/// </summary>
	void RegisterReceiver();
	
	/// <summary>
	/// Unregisters a certain object receiving events. This is required due to stability.
	/// </summary>
	void UnregisterReceiver();
}
