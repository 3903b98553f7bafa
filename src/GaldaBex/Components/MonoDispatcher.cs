/*
 * Gives a GameObject its own eDriven EventDispatcher and passes listener registration and dispatch
 * through to it, so its events stay separate from CommandManager's shared dispatcher.
 */
using UnityEngine;
using eDriven.Core.Events;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/MonoDispatcher")]
    public class MonoDispatcher : MonoBehaviour
    {

        EventDispatcher eventDispatcher = new EventDispatcher();

        public void AddEventListener(string eventType, EventHandler handler)
        {
            eventDispatcher.AddEventListener(eventType, handler);
        }

        public void DispatchEvent(eDriven.Core.Events.Event e)
        {
            eventDispatcher.DispatchEvent(e);
        }
    }
}
