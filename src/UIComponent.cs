/*
 * Base panel whose Alpha drives a CanvasGroup and which starts hidden. Subclasses override
 * ResetText and send events through the command manager.
 */
using UnityEngine;
using UnityEngine.UI;
using GaldaBex.MVC;
using eDriven.Core.Events;


public class UIComponent : MonoBehaviour
{		
	public DataManager dataManager;
	public CanvasGroup canvasGroup;
	public SoundEffector soundEffector;

	public virtual void Start()
	{		
		// Setting Alpha to 0 also deactivates the object, so every panel begins inactive.
		Alpha = 0;
	}

	public virtual void ResetText()
	{
	}

	public float Alpha
	{
		get { return canvasGroup.alpha; }
		set 
		{
			// To prevent button event
			gameObject.SetActive(value != 0);
			canvasGroup.alpha = value; 
		}
	}

	public void DispatchEvent(eDriven.Core.Events.Event evt)
	{
		CommandManager.DispatchEvent(evt);
	}
}
