/*
 * Keeps a global registry of commands keyed by event name plus one shared eDriven dispatcher.
 * AddCommand registers a command and subscribes its Execute to events of that name, so
 * DispatchEvent with a matching type runs it. Each name holds at most one command.
 */
using System.Collections.Generic;
using UnityEngine;
using eDriven.Core.Events;

namespace GaldaBex.MVC
{
    public static class CommandManager
	{


		public static EventDispatcher eventDispatcher = new EventDispatcher();
		public static Dictionary<string, Command> commands = new Dictionary<string, Command>();

		public static void AddEventListener(string eventType, EventHandler handler)
		{
			eventDispatcher.AddEventListener(eventType, handler);

		}

		public static void RemoveEventListener(string eventType, EventHandler handler)
		{
			eventDispatcher.RemoveEventListener(eventType, handler);
		}

		public static void DispatchEvent(eDriven.Core.Events.Event e)
		{
			eventDispatcher.DispatchEvent(e);
		}


		public static void AddCommand(string eventname, Command command)
		{
			// An empty name is logged but still registered; a null name makes ContainsKey throw.
			if (eventname == string.Empty)
				Debug.LogError("CommandManager : Command Event name has not specified.");
			// Duplicates are refused, so the first command keeps the name and later ones with the
			// same name never receive its events.
			if (commands.ContainsKey(eventname))
			{
				Debug.LogError("CommandManager : Command Event name has Duplicated.");
				return;
			}

			commands.Add(eventname, command);

			AddEventListener(eventname, command.Execute);
		}
	}
}
