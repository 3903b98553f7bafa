/*
 * Plays the block-fit effect on demand. A Fit button drops the inserting block onto the taking
 * block, then plays a sound, flashes the taking block's fitting line, bounces the block, and shows
 * an expanding copy of the line that fades and is destroyed.
 */
using GaldaBex.Utils;
using UnityEngine;
using DG.Tweening;

public class FitEffectTest : MonoBehaviour {
    public Block insertingBlock;
    public Block takingBlock;
    public AudioSource fitSound;
	
	void Start () {
        insertingBlock.transform.localEulerAngles = Vector3.zero;
        takingBlock.transform.localEulerAngles = Vector3.zero;

        takingBlock.transform.localScale = takingBlock.GetScaleRelatively(insertingBlock, 1);
        takingBlock.Brightness = 0.8f;
        takingBlock.fittingLine.alpha = 0;
    }

    private void OnGUI()
    {
        if(GUILayout.Button("Fit"))
        {
            // With no parent, the local Y tween below works in world space, moving from the origin
            // down to Y -3 in 0.2 s.
            insertingBlock.transform.parent = null;
            insertingBlock.transform.position = Vector3.zero;
            insertingBlock.transform.DOLocalMoveY(-3, 0.2f).SetEase(Ease.InSine);
            // The 0.21 s delay waits just past the 0.2 s drop before parenting and starting the
            // fit effects.
            DelayedCaller.DelayedCall(0.21f, () =>
            {
                insertingBlock.transform.parent = takingBlock.transform;
                fitSound.Play();
                takingBlock.fittingLine.alpha = 1;
                takingBlock.fittingLine.DoAlpha(0, 0.5f).SetEase(Ease.InSine);
                takingBlock.transform.DOLocalMoveY(-3.1f, 0.1f).From().SetEase(Ease.InSine);
                FittingLine fl = Instantiate(takingBlock.fittingLine.gameObject).GetComponent<FittingLine>();
                fl.transform.parent = takingBlock.transform;
                fl.transform.position = takingBlock.fittingLine.transform.position;
                fl.transform.localScale = takingBlock.fittingLine.transform.localScale;
                fl.alpha = 1;
                fl.transform.DOScale(2.5f, 0.7f).SetEase(Ease.OutSine);
                fl.DoAlpha(0, 0.7f).SetEase(Ease.OutSine);

                // Matches the 0.7 s scale and fade, so the copy is removed once it is invisible.
                DelayedCaller.DelayedCall(0.7f, () =>
                {
                    Destroy(fl.gameObject);
                });
            });
        }
    }
}
