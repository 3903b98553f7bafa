using UnityEngine;
using eDriven.Core.Events;

namespace GaldaBex.MVC
{
    public abstract class Command : MonoBehaviour
    {
        protected Command() { }

        /// <summary>
        /// Registers under the GameObject's name, so that name is the event type that triggers
        /// Execute.
        /// </summary>
        private void Awake()
        {
            CommandManager.AddCommand(gameObject.name, this);
        }

        /// <summary>
        /// Unregisters when destroyed (e.g. with its scene), if this is the command registered
        /// under the name, so a later instance can take it.
        /// </summary>
        private void OnDestroy()
        {
            Command registered;
            if (CommandManager.commands.TryGetValue(gameObject.name, out registered) && registered == this)
            {
                CommandManager.commands.Remove(gameObject.name);
                CommandManager.RemoveEventListener(gameObject.name, Execute);
            }
        }

        public virtual void Execute(eDriven.Core.Events.Event evt)
        {

        }
    }

}
