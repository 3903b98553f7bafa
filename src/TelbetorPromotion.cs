using UnityEngine;

/// <summary>
/// Cross-promotion entry points; only RequestTelbetorPromo does anything.
/// </summary>
public class TelbetorPromo{

	static int showCount;

	public static void RequestTelbetorPromo()
    {
		// The static counter lets the promotion show at most once per process run.
		if (showCount != 0) {
			return;
		}

		showCount++;
		Debug.Log("Show Cross");
		TelbetorPromotionAndroid.Show ();
	}

	public static void FetchTelbetorSquare()
	{

	}

	public static void OpenFaceBook()
	{
		
	}

	public static void OpenInstaGram()
	{
		
	}

	public static void ShowTelbetorSquare (float positionX, float positionY)
	{
		
	}

	public static void RemoveTelbetorSquare()
	{
		
	}

}

class TelbetorPromotionAndroid
{
	public static void Show()
	{
		// Calls the Android Java helper through JNI; needs the Android plugin at runtime.
		using (AndroidJavaClass ac = new AndroidJavaClass("com.telbetor.promotion.Unity3d.Unity3dHelper"))
		{
			ac.CallStatic("showPromotion");
		}
	}
}
