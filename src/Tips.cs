/*
 * Cycles on-screen hint objects according to two Game_Controller flags, doorsDiscovered and
 * monsterDead. Each flag combination owns a block of tipCounter codes whose hundreds digit is the
 * mode, tens digit the group and units digit the step, and Update runs one step whenever Time.time
 * passes the stored deadline. Every step first hides all tips through HideAllTips and then shows
 * at most one, so this script leaves at most one tip active. A group shows its tips for showTime
 * each and ends with a blank pause of showTimePause.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{

    /// <summary>
    /// Found by name in Start; Update reads its two flags every frame to pick the mode.
    /// </summary>
    public Game_Controller gControl;
    /// <summary>
    /// Holds the next step to run, not the tip on screen: right after tip112 is shown it already
    /// holds 113.
    /// </summary>
    public int tipCounter;
    /// <summary>
    /// Seconds each tip stays before the next step; showTimePause is the blank gap after each
    /// group.
    /// </summary>
    public float showTime = 3f;
    public float showTimePause = 10f;

    /// <summary>
    /// Deadline in Time.time seconds; a step runs only once Time.time exceeds it.
    /// </summary>
    public float time;


    //METAI-----------------------------------
    public GameObject tip111;
    public GameObject tip112;
    public GameObject tip113;

    public GameObject tip121;
    public GameObject tip122;
    public GameObject tip123;

    public GameObject tip131;
    public GameObject tip132;
    public GameObject tip133;

    //DURIS--metai-----------------------------------
    public GameObject tip211;
    public GameObject tip212;
    public GameObject tip213;

    public GameObject tip221;
    public GameObject tip222;
    public GameObject tip223;

    //METAI--MONSTERIS-----------------------------------
    public GameObject tip311;
    public GameObject tip312;
    public GameObject tip313;

    public GameObject tip321;
    public GameObject tip322;
    public GameObject tip323;

    //DURYS--METAI--MONSTERIS-----------------------------------
    public GameObject tip411;
    public GameObject tip412;
    public GameObject tip413;

    public GameObject tip421;


    // Use this for initialization
    void Start()
    {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        // The first tip appears showTime seconds, 3 by default, after start.
        time = Time.time + showTime;
        tipCounter = 111;
    }

    // Update is called once per frame
    void Update()
    {
        // Neither flag set: codes 111 to 134, three groups of three tips. With default times each
        // group shows for 9 seconds and then pauses 10, so the whole cycle takes 57 seconds.
        if (!gControl.doorsDiscovered && !gControl.monsterDead)
        {
            // Codes from every other mode are above 134, so coming back to this mode restarts at
            // 111 with all tips hidden.
            if (tipCounter > 134)
            {
                tipCounter = 111;
                HideAllTips();
            }
            // Each step pushes the deadline into the future, so only one of these sequential
            // checks can fire in a frame.
            if (tipCounter == 111 && time < Time.time)
            {
                HideAllTips();
                tip111.SetActive(true);
                tipCounter = 112;
                time = Time.time + showTime;
            }
            if (tipCounter == 112 && time < Time.time)
            {
                HideAllTips();
                tip112.SetActive(true);
                tipCounter = 113;
                time = Time.time + showTime;
            }
            if (tipCounter == 113 && time < Time.time)
            {
                HideAllTips();
                tip113.SetActive(true);
                tipCounter = 114;
                time = Time.time + showTime;
            }
            // Steps ending in 4 show nothing; they hide the group's last tip and start the longer
            // pause.
            if (tipCounter == 114 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 121;
                time = Time.time + showTimePause;
            }
            // With default times this group starts 19 seconds after tip111 appeared.
            if (tipCounter == 121 && time < Time.time)
            {
                HideAllTips();
                tip121.SetActive(true);
                tipCounter = 122;
                time = Time.time + showTime;
            }
            if (tipCounter == 122 && time < Time.time)
            {
                HideAllTips();
                tip122.SetActive(true);
                tipCounter = 123;
                time = Time.time + showTime;
            }
            if (tipCounter == 123 && time < Time.time)
            {
                HideAllTips();
                tip123.SetActive(true);
                tipCounter = 124;
                time = Time.time + showTime;
            }
            if (tipCounter == 124 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 131;
                time = Time.time + showTimePause;
            }
            if (tipCounter == 131 && time < Time.time)
            {
                HideAllTips();
                tip131.SetActive(true);
                tipCounter = 132;
                time = Time.time + showTime;
            }
            if (tipCounter == 132 && time < Time.time)
            {
                HideAllTips();
                tip132.SetActive(true);
                tipCounter = 133;
                time = Time.time + showTime;
            }
            if (tipCounter == 133 && time < Time.time)
            {
                HideAllTips();
                tip133.SetActive(true);
                tipCounter = 134;
                time = Time.time + showTime;
            }
            // Step 134 closes the cycle, pausing before tip111 returns.
            if (tipCounter == 134 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 111;
                time = Time.time + showTimePause;
            }
        }
        else if (gControl.doorsDiscovered && !gControl.monsterDead)
        {
            // Doors found, monster alive: codes 211 to 224, two groups of three tips, a 38-second
            // cycle with default times.
            if (tipCounter < 211 || tipCounter > 224)
            {
                // The deadline is left untouched, so the first tip of a newly entered mode waits
                // out whatever delay was pending, up to showTimePause.
                tipCounter = 211;
                HideAllTips();
            }
            if (tipCounter == 211 && time < Time.time)
            {
                HideAllTips();
                tip211.SetActive(true);
                tipCounter = 212;
                time = Time.time + showTime;
            }
            if (tipCounter == 212 && time < Time.time)
            {
                HideAllTips();
                tip212.SetActive(true);
                tipCounter = 213;
                time = Time.time + showTime;
            }
            if (tipCounter == 213 && time < Time.time)
            {
                HideAllTips();
                tip213.SetActive(true);
                tipCounter = 214;
                time = Time.time + showTime;
            }
            if (tipCounter == 214 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 221;
                time = Time.time + showTimePause;
            }
            if (tipCounter == 221 && time < Time.time)
            {
                HideAllTips();
                tip221.SetActive(true);
                tipCounter = 222;
                time = Time.time + showTime;
            }
            if (tipCounter == 222 && time < Time.time)
            {
                HideAllTips();
                tip222.SetActive(true);
                tipCounter = 223;
                time = Time.time + showTime;
            }
            if (tipCounter == 223 && time < Time.time)
            {
                HideAllTips();
                tip223.SetActive(true);
                tipCounter = 224;
                time = Time.time + showTime;
            }
            if (tipCounter == 224 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 211;
                time = Time.time + showTimePause;
            }
        }
        else if (!gControl.doorsDiscovered && gControl.monsterDead)
        {
            // Monster dead, doors not found: codes 311 to 324, the same shape and timing as the
            // doors-only mode.
            if (tipCounter < 311 || tipCounter > 324)
            {
                tipCounter = 311;
                HideAllTips();
            }
            if (tipCounter == 311 && time < Time.time)
            {
                HideAllTips();
                tip311.SetActive(true);
                tipCounter = 312;
                time = Time.time + showTime;
            }
            if (tipCounter == 312 && time < Time.time)
            {
                HideAllTips();
                tip312.SetActive(true);
                tipCounter = 313;
                time = Time.time + showTime;
            }
            if (tipCounter == 313 && time < Time.time)
            {
                HideAllTips();
                tip313.SetActive(true);
                tipCounter = 314;
                time = Time.time + showTime;
            }
            if (tipCounter == 314 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 321;
                time = Time.time + showTimePause;
            }
            if (tipCounter == 321 && time < Time.time)
            {
                HideAllTips();
                tip321.SetActive(true);
                tipCounter = 322;
                time = Time.time + showTime;
            }
            if (tipCounter == 322 && time < Time.time)
            {
                HideAllTips();
                tip322.SetActive(true);
                tipCounter = 323;
                time = Time.time + showTime;
            }
            if (tipCounter == 323 && time < Time.time)
            {
                HideAllTips();
                tip323.SetActive(true);
                tipCounter = 324;
                time = Time.time + showTime;
            }
            if (tipCounter == 324 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 311;
                time = Time.time + showTimePause;
            }
        }
        else if (gControl.doorsDiscovered && gControl.monsterDead)
        {
            // Both flags set: only codes below 411 are reset, which covers every other mode's
            // block. One group of three tips and a second holding only tip421 give a cycle of 9 +
            // 10 + 3 + 10 = 32 seconds with default times.
            if (tipCounter < 411)
            {
                tipCounter = 411;
                HideAllTips();
            }
            if (tipCounter == 411 && time < Time.time)
            {
                HideAllTips();
                tip411.SetActive(true);
                tipCounter = 412;
                time = Time.time + showTime;
            }
            if (tipCounter == 412 && time < Time.time)
            {
                HideAllTips();
                tip412.SetActive(true);
                tipCounter = 413;
                time = Time.time + showTime;
            }
            if (tipCounter == 413 && time < Time.time)
            {
                HideAllTips();
                tip413.SetActive(true);
                tipCounter = 414;
                time = Time.time + showTime;
            }
            if (tipCounter == 414 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 421;
                time = Time.time + showTimePause;
            }
            if (tipCounter == 421 && time < Time.time)
            {
                HideAllTips();
                tip421.SetActive(true);
                tipCounter = 422;
                time = Time.time + showTime;
            }
            // Step 422 hides tip421 and pauses before looping back to 411.
            if (tipCounter == 422 && time < Time.time)
            {
                HideAllTips();
                tipCounter = 411;
                time = Time.time + showTimePause;
            }
        }
        else
        {
            HideAllTips();
            tipCounter = 111;
        }
    }

    /// <summary>
    /// Deactivates all 25 tip objects, so every tip field must be assigned in the Inspector.
    /// </summary>
    public void HideAllTips()
    {
        tip111.SetActive(false);
        tip112.SetActive(false);
        tip113.SetActive(false);
        tip121.SetActive(false);
        tip122.SetActive(false);
        tip123.SetActive(false);
        tip131.SetActive(false);
        tip132.SetActive(false);
        tip133.SetActive(false);

        tip211.SetActive(false);
        tip212.SetActive(false);
        tip213.SetActive(false);
        tip221.SetActive(false);
        tip222.SetActive(false);
        tip223.SetActive(false);

        tip311.SetActive(false);
        tip312.SetActive(false);
        tip313.SetActive(false);
        tip321.SetActive(false);
        tip322.SetActive(false);
        tip323.SetActive(false);

        tip411.SetActive(false);
        tip412.SetActive(false);
        tip413.SetActive(false);
        tip421.SetActive(false);


    }
}
