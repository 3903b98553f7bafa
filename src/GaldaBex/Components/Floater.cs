/*
 * Makes an object bob and sway in a loop. StartFloat starts four DOTween tweens that ping-pong
 * offset fields, and FixedUpdate adds those offsets to the pose captured at start: position
 * always, Euler angles only when isYawing is set. The tweens only write the fields; the transform
 * is changed only in FixedUpdate while isFloating is true. PauseFloat and ResumeFloat freeze and
 * continue the tweens, StopFloat kills them, and ResetPosition restores the captured pose.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/Floater")]
    public class Floater : MonoBehaviour
    {

        Vector3 startPosition;
        Vector3 startRotation;
        bool isFloating = false;

        public float multipiler = 1.0f;
        public float speed = 1.0f;

        public bool autoStart = false;

        public bool isYawing = false;

        /// <summary>
        /// Offsets written by the tweens and read by FixedUpdate; NonSerialized keeps them out of
        /// saved scene data.
        /// </summary>
        [NonSerialized] public float  xadd = 0;
        [NonSerialized] public float yadd = 0;

        [NonSerialized]
        public float xradd = 0;

        [NonSerialized]
        public float yradd = 0;

        Tweener xTween;
        Tweener yTween;

        Tweener xRTween;
        Tweener yRTween;

        // Use this for initialization
        void Start()
        {
            if (autoStart)
            {
                StartFloat();
            }
        }

        public void StartFloat()
        {
            // Guards against a second set of tweens fighting over the same fields.
            if (isFloating)
            {
                return;
            }

            isFloating = true;

            xadd = 0;
            yadd = 0;

            // Each axis gets its own random amplitude of 0.1 to 0.2 and a duration of 1.5 to 2.5
            // seconds times speed, so x and y drift out of step; Yoyo with -1 loops swings from
            // zero to the peak and back forever. A larger speed makes motion slower: speed 2
            // doubles each swing's time.
            xTween = DOTween.To(() => xadd, (x) => xadd = x, UnityEngine.Random.Range(0.1f, 0.2f), UnityEngine.Random.Range(1.5f, 2.5f) * speed)
                .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            yTween = DOTween.To(() => yadd, (x) => yadd = x, UnityEngine.Random.Range(0.1f, 0.2f), UnityEngine.Random.Range(1.5f, 2.5f) * speed)
                .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

            // Range(20, 20) with equal bounds returns 20, so the tilt always peaks at 20 degrees
            // and only its duration is random.
            xRTween = DOTween.To(() => xradd, (x) => xradd = x, UnityEngine.Random.Range(20, 20), UnityEngine.Random.Range(1.5f, 2.5f) * speed)
                .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            yRTween = DOTween.To(() => yradd, (x) => yradd = x, UnityEngine.Random.Range(20, 20), UnityEngine.Random.Range(1.5f, 2.5f) * speed)
                .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

            // FixedUpdate adds the offsets to this captured pose instead of accumulating them, so
            // repeated frames never drift.
            startPosition = transform.localPosition;
            startRotation = transform.eulerAngles;
        }

        public void PauseFloat()
        {
            if (xTween == null)
            {
                // Null only when StartFloat has never run.
                return;
            }
            xTween.Pause();
            yTween.Pause();
            xRTween.Pause();
            yRTween.Pause();
        }

        public void ResumeFloat()
        {
            if (xTween == null)
            {
                return;
            }
            xTween.Play();
            yTween.Play();
            xRTween.Play();
            yRTween.Play();
        }

        public void StopFloat()
        {
            if (!isFloating)
            {
                return;
            }

            // The transform keeps its last offset pose after stopping; call ResetPosition to
            // return to the captured one.
            xTween.Pause();
            xTween.Kill();
            yTween.Pause();
            yTween.Kill();
            xRTween.Pause();
            xRTween.Kill();
            yRTween.Pause();
            yRTween.Kill();

            isFloating = false;
        }

        public void ResetPosition()
        {
            // Before any StartFloat the captured pose is still zero, so this moves the object to
            // the origin with no rotation.
            transform.localPosition = startPosition;
            transform.eulerAngles = startRotation;
        }

        void FixedUpdate()
        {
            if (!isFloating)
            {
                return;
            }

            // Relative to the parent: yadd 0.15 with multipiler 2 lifts the object 0.3 units; Z is
            // left at its start value.
            transform.localPosition = startPosition + new Vector3(xadd * multipiler, yadd * multipiler, 0);
            

            if (!isYawing)
                return;
            // The rotation offsets are added in degrees and are not scaled by multipiler.
            transform.eulerAngles = startRotation + new Vector3(xradd, yradd, 0);
        }
    }
}
