/*
 * Shows the theme count and the current position, converting the zero-based index to one-based, so
 * index 0 displays 1.
 */
using UnityEngine;
using TMPro;

public class IndicatorHolder : MonoBehaviour
{
	public TextMeshProUGUI currentTheme;
	public TextMeshProUGUI totalTheme;

	public void Reset(int amount)
	{
		totalTheme.text = amount.ToString();
	}

	public void SetCursor(int index)
	{
		currentTheme.text = (index + 1).ToString();
	}
}
