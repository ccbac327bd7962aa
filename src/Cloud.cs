/*
 * Shows five tips one after another, each with the cloud background, for showTime seconds apiece,
 * driven by tipCounter stepping from 111 to 116 in Update. Once the last tip has run its time,
 * everything is hidden and the counter is pushed past 120. The next frame resets it to 111, but
 * the deadline then waits showTimePause seconds before the cycle starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cloud : MonoBehaviour
{

    public int tipCounter;// счетчик при котором, будут возникать облака с пояснением
    public float showTime = 5.0f;
    public float showTimePause = 15.0f;
    /// <summary>
    /// Time.time deadline for the next step; each step pushes it forward by showTime, or by
    /// showTimePause after the last tip.
    /// </summary>
    public float time;

    public GameObject cloudBackground;
    public GameObject tip111;
    public GameObject tip112;
    public GameObject tip113;
    public GameObject tip114;
    public GameObject tip115;


    void Start()
    {
        // The first tip waits showTime seconds after start instead of appearing at once.
        time = Time.time + showTime;
        tipCounter = 111;
    }

    void Update()
    {
        // Values above 120 only come from the step at 116, which sets 121; resetting here keeps
        // the pause deadline set there, so tip 111 reappears only after showTimePause.
        if (tipCounter > 120)
        {
            tipCounter = 111;
            HideAllTips();
        }

        // Each stage moves the deadline forward when it fires, so the next stage's check in the
        // same frame fails and, with a positive showTime, at most one stage advances per frame.
        if (tipCounter == 111 && time < Time.time)
        {
            HideAllTips();
            cloudBackground.SetActive(true);
            tip111.SetActive(true);
            tipCounter = 112;
            time = Time.time + showTime;
        }
        if (tipCounter == 112 && time < Time.time)
        {
            HideAllTips();
            cloudBackground.SetActive(true);
            tip112.SetActive(true);
            tipCounter = 113;
            time = Time.time + showTime;
        }
        if (tipCounter == 113 && time < Time.time)
        {
            HideAllTips();
            cloudBackground.SetActive(true);
            tip113.SetActive(true);
            tipCounter = 114;
            time = Time.time + showTime;
        }
        if (tipCounter == 114 && time < Time.time)
        {
            HideAllTips();
            cloudBackground.SetActive(true);
            tip114.SetActive(true);
            tipCounter = 115;
            time = Time.time + showTime;
        }
        if (tipCounter == 115 && time < Time.time)
        {
            HideAllTips();
            cloudBackground.SetActive(true);
            tip115.SetActive(true);
            tipCounter = 116;
            time = Time.time + showTime;
        }
        // After tip 115's time ends, all tips are hidden and the counter jumps past 120 so the
        // reset above runs on the next frame.
        if (tipCounter == 116 && time < Time.time)
        {
            HideAllTips();
            tipCounter = 121;
            time = Time.time + showTimePause;
        }
    }

    // --------------------------------------------------------------------------------
    // returns cloud tips to inactive mode
    // --------------------------------------------------------------------------------
    public void HideAllTips()
    {
        // HideAllTips does not touch tipCounter or time, so an outside call only hides the current
        // tip until the cycle's next step shows another one.
        cloudBackground.SetActive(false);
        tip111.SetActive(false);
        tip112.SetActive(false);
        tip113.SetActive(false);
        tip114.SetActive(false);
        tip115.SetActive(false);
    }

}
