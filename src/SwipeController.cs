/*
 * Drags the theme block holder sideways with the pointer and snaps it to block positions 2.5 units
 * apart, only in the Home phase. Pointer down records the start. Update maps the pointer's
 * fraction of screen width to the holder's X and damps any overscroll. After release, leftover
 * velocity coasts and decays, then X eases toward the current index's slot. Tweens from MoveTo or
 * a slow release set isMoving, which stops Update's easing while they run.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameAnalyticsSDK;

public class SwipeController : MonoBehaviour
{
	/// <summary>
	/// Overscroll past either end moves a quarter of the drag distance, and coasting velocity keeps
	/// 95% each frame.
	/// </summary>
	private const float NO_MORE_DRAG_ELASTIC = 4;
	private const float DRAGGIN_RATIO = 0.95f;

	public DefaultBlockHolder defaultBlockHolder;
	public DataManager dataManager;
	public EventTrigger eventTrigger;

	private bool isDowned = false;
	private bool isMoving = false;
	private float downedMouseX = 0;
	private float lastMouseX = 0;
	private float downedBlockHolderX = 0;
	private float acceleration = 0;
	/// <summary>
	/// The running snap or MoveTo tween; it is killed before any new movement so two tweens never
	/// drive X at once.
	/// </summary>
	private Tweener tweener;


	/// <summary>
	/// Handles pointer events on its own trigger; HomeUI also routes the arrow buttons into these
	/// same handlers.
	/// </summary>
	private void Start()
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener(OnMouseDowned);
		eventTrigger.triggers.Add(entry);

		EventTrigger.Entry entry2 = new EventTrigger.Entry();
		entry2.eventID = EventTriggerType.PointerUp;
		entry2.callback.AddListener(OnMouseUped);
		eventTrigger.triggers.Add(entry2);
	}

	private void Update()
	{
		if (GameController.Instance.CurrentPhase != GamePhase.Home) {
			return;
		}
		float mouseX;
		// Pointer X as a fraction of screen width, scaled by 5 below, so a full-width drag moves 5
		// units, or two blocks.
		mouseX = Input.mousePosition.x / Screen.width;
		// Block i sits at X = -2.5i, so X runs from 0 to minimumX; with Length 4, minimumX is
		// -7.5.
		float minimumX = -(defaultBlockHolder.Length - 1) * 2.5f;
		float snapX = (float)(defaultBlockHolder.CurrentIndex * -2.5f);
		if (isDowned)
		{
			float scrollX = (mouseX - downedMouseX) * 5;
			float blockHolderX = downedBlockHolderX + scrollX;
			// Elastic overscroll: a raw +2 becomes 0.5; with minimumX -7.5, a raw -9.5 becomes -8.
			if (blockHolderX > 0)
			{
				blockHolderX /= NO_MORE_DRAG_ELASTIC;
			}
			if (blockHolderX < minimumX)
			{
				blockHolderX = ((blockHolderX - minimumX) / NO_MORE_DRAG_ELASTIC) + minimumX;
			}
			defaultBlockHolder.X = blockHolderX;
			// Smoothed per-frame velocity, moving 70% of the way toward this frame's scaled delta.
			// The first fast enough drag is logged once.
			acceleration = Mathf.Lerp(acceleration, (mouseX - lastMouseX) * 5, 0.7f);

			if (Mathf.Abs(acceleration) > 0.1f)
			{
				if (!dataManager.playerData.everSwipedAtHome)
				{
					dataManager.playerData.everSwipedAtHome = true;
					GameAnalytics.NewDesignEvent("Home:Swipe");
				}
			}
		}
		else
		{
			// Coasting: the velocity is added and then decayed. Past an end, half the overshoot is
			// removed each frame and the velocity is dropped.
			defaultBlockHolder.X += acceleration;
			acceleration *= DRAGGIN_RATIO;
			if (defaultBlockHolder.X > 0)
			{
				defaultBlockHolder.X = (defaultBlockHolder.X) * 0.5f;
				acceleration = 0;
			}
			if (defaultBlockHolder.X < minimumX)
			{
				defaultBlockHolder.X -= (defaultBlockHolder.X - minimumX) * 0.5f;
				acceleration = 0;
			}
			// Once slow, with no drag or tween running, X eases 20% of the way toward the index's
			// slot each frame.
			if (Mathf.Abs(acceleration) < 0.1f)
			{
				if (!isDowned && !isMoving)
				{
					acceleration = 0;
					KillTweener();
					defaultBlockHolder.X = Mathf.Lerp(defaultBlockHolder.X, snapX, 0.2f);
				}
			}
		}
		// Updated every frame, even when not dragging, so a drag's first velocity uses a one-frame
		// delta.
		lastMouseX = mouseX;
	}

	/// <summary>
	/// A repeated down before an up is ignored. The start is measured from the transform's local X.
	/// </summary>
	public void OnMouseDowned(BaseEventData eventData)
	{
		if (isDowned)
		{
			return;
		}
		KillTweener();
		isDowned = true;
		downedMouseX = Input.mousePosition.x / Screen.width;
		downedBlockHolderX = defaultBlockHolder.transform.localPosition.x;
	}

	/// <summary>
	/// Release boosts the velocity by 1.5x. If it is still under 0.1, X tweens to the slot over
	/// 0.2s; otherwise Update lets it coast.
	/// </summary>
	public void OnMouseUped(BaseEventData eventData)
	{
		if (!isDowned)
		{
			return;
		}
		isMoving = false;
		isDowned = false;
		acceleration *= 1.5f;
		if (Mathf.Abs(acceleration) < 0.1f)
		{
			float snapX = (float)(defaultBlockHolder.CurrentIndex * -2.5f);
			acceleration = 0;
			KillTweener();
			isMoving = true;
			tweener = DOTween.To(() => { return defaultBlockHolder.X; }, x => defaultBlockHolder.X = x, snapX, 0.2f).SetEase(Ease.InOutSine).OnComplete(() =>
			{
				isMoving = false;
			});
		}
	}

	/// <summary>
	/// Indices outside 0 to Length - 1 are ignored; otherwise it tweens to -2.5 × index over 0.15s
	/// and cancels any drag or velocity.
	/// </summary>
	public void MoveTo(int index)
	{
		if (index < 0)
		{
			return;
		}
		if (index >= Length)
		{
			return;
		}
		KillTweener();
		isDowned = false;
		acceleration = 0;
		isMoving = true;
		tweener = DOTween.To(() => { return defaultBlockHolder.X; }, x => defaultBlockHolder.X = x, (float)(-index * 2.5f), 0.15f).SetEase(Ease.InOutSine).OnComplete(() =>
		{
			isMoving = false;
		});
	}

	private void KillTweener()
	{
		if (tweener != null)
		{
			tweener.Kill();
			tweener = null;
		}
	}

	public int Length
	{
		get
		{
			return defaultBlockHolder.Length;
		}
	}
}
