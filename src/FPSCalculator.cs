/*
 * Smooths the frame time with a 10% moving average into MSec (milliseconds), then eases FPS 2% per
 * frame toward that average's reciprocal, starting from 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCalculator : MonoBehaviour {

    public float FPS { get; set; }

    public float MSec { get; set; }

	private float deltaTime = 0.0f;

    void Awake()
    {
        FPS = 60;
    }
    // Update is called once per frame
    void Update ()
    {
          deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
          MSec = deltaTime * 1000.0f;
          FPS = Mathf.Lerp(FPS, 1.0f / deltaTime , 0.02f);
    }
}
