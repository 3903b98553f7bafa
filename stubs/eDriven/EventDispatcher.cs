// Stand-in for eDriven.Core.Events (Event, EventHandler, EventDispatcher): listeners per event type, called in the order added.
using System.Collections.Generic;

namespace eDriven.Core.Events
{
	public class Event
	{
		public string Type { get; set; }
		public object Target { get; set; }

		public Event(string type)
		{
			Type = type;
		}
	}

	public delegate void EventHandler(Event e);

	public class EventDispatcher
	{
		readonly Dictionary<string, List<EventHandler>> listeners = new Dictionary<string, List<EventHandler>>();

		public void AddEventListener(string type, EventHandler handler)
		{
			if (!listeners.TryGetValue(type, out List<EventHandler> list))
			{
				list = new List<EventHandler>();
				listeners[type] = list;
			}
			if (!list.Contains(handler))
			{
				list.Add(handler);
			}
		}

		public void RemoveEventListener(string type, EventHandler handler)
		{
			if (listeners.TryGetValue(type, out List<EventHandler> list))
			{
				list.Remove(handler);
			}
		}

		public bool HasEventListener(string type)
		{
			return listeners.TryGetValue(type, out List<EventHandler> list) && list.Count > 0;
		}

		public void DispatchEvent(Event e)
		{
			if (e.Target == null)
			{
				e.Target = this;
			}
			if (!listeners.TryGetValue(e.Type, out List<EventHandler> list))
			{
				return;
			}
			// A snapshot lets listeners add or remove listeners (or dispatch again) meanwhile;
			// one removed during this dispatch is skipped.
			foreach (EventHandler handler in list.ToArray())
			{
				if (list.Contains(handler))
				{
					handler(e);
				}
			}
		}
	}
}
