/*
 * Drives a heart gauge. FillRate clamps to the range 0–1 and sets the heart image's fill, and
 * RemainTime writes the number only when it changes. Update pulses the timer text between
 * highlightColor and white while the gauge is under half full but not empty.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LifeIndicator : MonoBehaviour
{
    public Image heartImage;
    public TextMeshProUGUI remainTimeText;
    public Color highlightColor;

    private float fillRate;
    private float elapsedTime;

    private int currentRemainTime;

    void Start()
    {
        fillRate = 1f;
        currentRemainTime = 0;
    }

    void Update()
    {
        elapsedTime += Time.deltaTime;

        // Adding 1 − FillRate each frame speeds up the sine phase as the gauge drains; at FillRate
        // 0.2 the phase grows by 0.8 plus deltaTime per frame.
        elapsedTime += (1f - FillRate);

        if (FillRate < 0.5f && FillRate > 0f)
        {
            // Maps sin from the range −1..1 to a 0..1 lerp weight.
            float t = ((Mathf.Sin(elapsedTime) / 2f) + 0.5f);

            remainTimeText.color = Color.Lerp(highlightColor, Color.white, t);
        }
        else
        {
            remainTimeText.color = Color.white;
        }
    }

    public float FillRate
    {
        get { return fillRate; }
        set
        {
            fillRate = value;

            if (fillRate < 0)
                fillRate = 0;
            if (fillRate > 1)
                fillRate = 1;

            heartImage.fillAmount = FillRate;
        }
    }

    public int RemainTime
    {
        set
        {
            // currentRemainTime starts at 0, so setting 0 first leaves the text as it was.
            if (currentRemainTime == value)
                return;

            currentRemainTime = value;

            remainTimeText.text = ((int)value).ToString();
        }
    }
}
