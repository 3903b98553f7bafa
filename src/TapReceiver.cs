/*
 * Adds a PointerDown entry to the event trigger at start, so every press dispatches an OnTapped
 * game-play event through the command manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class TapReceiver : MonoBehaviour {

	public EventTrigger eventTrigger;

	void Start()
	{
		EventTrigger.Entry myEntry = new EventTrigger.Entry();
		myEntry.eventID = EventTriggerType.PointerDown;
		myEntry.callback.AddListener((eventData) => {
			GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent("OnTapped"));
		});
		eventTrigger.triggers.Add(myEntry);
	}

}
