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

        public virtual void Execute(eDriven.Core.Events.Event evt)
        {

        }
    }

}
