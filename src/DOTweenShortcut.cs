using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tweens for the game's own properties. Each tween takes its object as target, so
/// DOTween.Kill(object) stops it.
/// </summary>
public static class DOTweenShortcut
{
	/// <summary>
	/// Tweens the panel's Alpha, whose setter also activates or deactivates the panel.
	/// </summary>
	public static Tweener DoAlpha(this UIComponent component, float alpha, float duration)
	{
		return DOTween.To(() => component.Alpha, x => component.Alpha = x, alpha, duration).SetTarget(component);
	}

	public static Tweener DoAlpha(this FittingLine fittingLine, float alpha, float duration)
	{
		return DOTween.To(() => fittingLine.alpha, x => fittingLine.alpha = x, alpha, duration).SetTarget(fittingLine);
	}

	/// <summary>
	/// Tweens the y of the block's offset, keeping its x and z.
	/// </summary>
	public static Tweener DOBlockOffsetY(this Block block, float y, float duration)
	{
		return DOTween.To(() => block.BlockOffset.y, x => {
			Vector3 offset = block.BlockOffset;
			block.BlockOffset = new Vector3(offset.x, x, offset.z);
		}, y, duration).SetTarget(block);
	}

	public static Tweener DoFOV(this SnapFitCamera snapFitCamera, float fieldOfView, float duration)
	{
		return DOTween.To(() => snapFitCamera.FieldOfView, x => snapFitCamera.FieldOfView = x, fieldOfView, duration).SetTarget(snapFitCamera);
	}
}
