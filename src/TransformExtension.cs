using UnityEngine;

public static class TransformExtension
{
	/// <summary>
	/// Changes only the local y, keeping local x and z.
	/// </summary>
	public static void SetLocalY(this Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(position.x, y, position.z);
	}
}
