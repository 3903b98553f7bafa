/*
 * Shows one of four sprites on this object's Image, picked by two flags: locked or unlocked, and
 * pointer over or out. Lock and Unlock change the locked flag and reapply the current over state,
 * while SetOver and SetOut change the over flag and set the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Indicator : MonoBehaviour
{
	/// <summary>
	/// Starts locked and out, but no sprite is set until one of the methods runs.
	/// </summary>
	private bool isLocked = true;
	private bool isOver = false;
	public Sprite lockedOut;
	public Sprite lockedOver;
	public Sprite unlockedOut;
	public Sprite unlockedOver;

	public void Lock()
	{
		isLocked = true;
		if (isOver)
		{
			SetOver();
		}
		else
		{
			SetOut();
		}
	}

	public void Unlock()
	{
		isLocked = false;
		if (isOver)
		{
			SetOver();
		}
		else
		{
			SetOut();
		}
	}

	public void SetOver()
	{
		isOver = true;
		if (isLocked)
		{
			GetComponent<Image>().sprite = lockedOver;
		}
		else
		{
			GetComponent<Image>().sprite = unlockedOver;
		}
	}

	public void SetOut()
	{
		isOver = false;
		if (isLocked)
		{
			GetComponent<Image>().sprite = lockedOut;
		}
		else
		{
			GetComponent<Image>().sprite = unlockedOut;
		}
	}
}
