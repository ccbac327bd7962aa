using UnityEngine;
using Spine.Unity;
using Spine;

public class Recruit_Script : MonoBehaviour
{
    /// <summary>
    /// State of the recruit: 0 idles, 1 walks to its queue slot, 2 decides whether to stay or run,
    /// and 3 runs to the escape point.
    /// </summary>
    public int recruitActivity;
    public int recruitID;

    private Recruits_Manager rManager;
    private float speed;
    private float startTime;
    private float timeForSound;

    // Start is called before the first frame update
    public void Start()
    {
        float randomRecruitScale = Random.Range(0.6f, 1f);
        Vector3 originalScale = transform.localScale;
        // The new scale is between 75% and 100% of the original x scale. It is applied to both x
        // and y so the proportions stay the same.
        float newScale = Random.Range(originalScale.x * 0.75f, originalScale.x);
        transform.localScale = new Vector3(newScale, newScale, originalScale.z);
        speed = Random.Range(0.005f, 0.007f);
        // recruitID is an int, so the int overload of Random.Range applies and the delay is a
        // whole number of seconds. ID 3 waits 3 to 29 seconds; ID 0 gives Range(0, 0), which
        // returns 0, so it walks at once.
        startTime = Time.time + Random.Range(recruitID, recruitID * 10);
        rManager = GameObject.Find("Recruits Manager").GetComponent<Recruits_Manager>();
        // Blocks the hey and whistle sounds for the first 10 seconds.
        timeForSound = Time.time + 10f;
        DoSomething();
    }

    // Update is called once per frame
    void Update()
    {
        if(recruitActivity == 1 && Time.time > startTime)
        {
            // MoveTowards lands exactly on the target once it is within one step. The walk
            // therefore ends, and the next branch runs on arrival.
            if (transform.position != rManager.queuePlaces[recruitID].transform.position)
            {
                transform.position = Vector3.MoveTowards(transform.position, rManager.queuePlaces[recruitID].transform.position, speed * 2);
            }
            else
            {
                // The draw gives 1 to 3, so about one arrival in three changes the rotation before
                // the recruit starts idling.
                int randomRotation = Random.Range(1, 4);
                if (randomRotation == 1)
                {
                    Quaternion rot = transform.rotation;
                    rot.y = 180;
                    transform.rotation = rot;
                }
                recruitActivity = 0;
                DoSomething();
            }
        }

        else if (recruitActivity == 3)
        {
            if (transform.position != GameObject.Find("Recruits Escape").transform.position)
            {
                // Running moves at 5 times the base speed, walking at 2 times.
                transform.position = Vector3.MoveTowards(transform.position, GameObject.Find("Recruits Escape").transform.position, speed * 5);
            }
            else
            {
                // On reaching the escape point, the recruit jumps back to Recruits Start and walks
                // to its queue slot again.
                transform.position = GameObject.Find("Recruits Start").transform.position;
                recruitActivity = 1;
                DoSomething();
            }
        }
    }

    /// <summary>
    /// Chooses the next clip for the current state and hands it to StartAnim. StartAnim calls this
    /// method again when the clip ends, so the choice repeats for as long as the object lives.
    /// </summary>
    public void DoSomething()
    {
        string anim = "Idle02";
        if(recruitActivity == 0)
        {
            // The draw gives 1 to 16. Idle02 covers 10 of the 16 values, and each of the other six
            // idles covers one.
            int randomAnim = Random.Range(1, 17);
            if (randomAnim <= 10)
                anim = "Idle02";
            else if (randomAnim == 11)
                anim = "Idle01";
            else if (randomAnim == 12)
                anim = "Idle03";
            else if (randomAnim == 13)
                anim = "Idle04";
            else if (randomAnim == 14)
                anim = "Idle05";
            else if (randomAnim == 15)
                anim = "Idle06";
            else if (randomAnim == 16)
                anim = "Idle07";

            int randomHey = Random.Range(1, 21);
            // A one-in-twenty chance per idle clip, and at most one sound every 10 seconds for
            // this recruit.
            if (randomHey == 1 && timeForSound < Time.time)
            {
                timeForSound = Time.time + 10;
                int whichSound = Random.Range(1, 5);
                if (whichSound == 1)
                    SoundsFX.Instance.Play("hey01");
                else if (whichSound == 2)
                    SoundsFX.Instance.Play("hey02");
                else if (whichSound == 3)
                    SoundsFX.Instance.Play("whistle01");
                else if (whichSound == 4)
                    SoundsFX.Instance.Play("whistle02");
            }
        }
        else if (recruitActivity == 1)
        {
            anim = "Walk01";
        }
        else if (recruitActivity == 2)
        {
            // Each outcome has an even chance. If the recruit stays, it drops to state 0 and
            // recurses to pick an idle. The return stops this call from also starting the default
            // Idle02.
            int stayOrRun = Random.Range(1, 3);
            if (stayOrRun == 1)
            {
                recruitActivity = 0;
                DoSomething();
                return;
            }
            else
            {
                anim = "Run01";
                recruitActivity = 3;
                int soundRandom = Random.Range(1, 3);
                if (soundRandom == 1)
                {
                    int whichScream = Random.Range(1, 3);
                    if (whichScream == 1)
                        SoundsFX.Instance.Play("scream01");
                    else if (whichScream == 2)
                        SoundsFX.Instance.Play("scream02");
                }
            }
        }
        else if (recruitActivity == 3)
        {
            int whichRunAnim = Random.Range(1, 3);
            if (whichRunAnim == 1)
                anim = "Run01";
            else
                anim = "Run02";
        }
        StartAnim(anim);
    }

    private void StartAnim(string activityAnim)
    {
        // The clip is set to play once so that Complete fires. Each new TrackEntry gets its own
        // handler, which calls DoSomething again.
        TrackEntry trackEntry = GetComponent<SkeletonAnimation>().state.SetAnimation(0, activityAnim, false);
        trackEntry.Complete += delegate
        {
            DoSomething();
        };
    }
}
