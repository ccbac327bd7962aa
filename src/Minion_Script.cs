/*
 * Chooses and removes the minion for the Game_Controller's current room. MinionBorn removes an
 * existing object tagged minion and hides minionValues. It then picks a prefab from
 * gControl.roomsCounter and writes that tier's attack, defence and life maxima into the
 * controller. It returns the prefab without instantiating it. At room 49 it picks one of fifteen
 * final prefabs at random. DestroyMinion removes the tagged minion and clears the controller's
 * minion flag. OnEnableX instantiates a minion by the same room test, plays Jump and then Idle1 on
 * it, and then shows the attack button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;

public class Minion_Script : MonoBehaviour
{
    public Game_Controller gControl;
    /// <summary>
    /// Display of the minion's values. It is hidden whenever a minion is removed.
    /// </summary>
    public GameObject minionValues;
    /// <summary>
    /// The five tier prefabs. MinionBorn uses them in order as roomsCounter rises in steps of about
    /// ten rooms.
    /// </summary>
    public GameObject minion01;
    public GameObject minion02;
    public GameObject minion03;
    public GameObject minion04;
    public GameObject minion05;
    /// <summary>
    /// The fifteen candidates for room 49. Each is equally likely to be drawn.
    /// </summary>
    public GameObject finalminion01;
    public GameObject finalminion02;
    public GameObject finalminion03;
    public GameObject finalminion04;
    public GameObject finalminion05;
    public GameObject finalminion06;
    public GameObject finalminion07;
    public GameObject finalminion08;
    public GameObject finalminion09;
    public GameObject finalminion10;
    public GameObject finalminion11;
    public GameObject finalminion12;
    public GameObject finalminion13;
    public GameObject finalminion14;
    public GameObject finalminion15;

    // Start is called before the first frame update
    void Start()
    {
        // gControl is fetched here by object name. MinionBorn and DestroyMinion both read it, so
        // they need Start to have run first.
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
    }

    void OnEnableX()
    {
        gControl = GameObject.Find("Game Controller").GetComponent<Game_Controller>();
        Debug.Log("Minion_Script: script was enabled");

        // FindGameObjectWithTag returns a single object, so at most one tagged minion is removed
        // per call.
        GameObject prefabRemove = GameObject.FindGameObjectWithTag("minion");
        if (prefabRemove != null)
        {
            Destroy(prefabRemove);
        }

        if (gControl.roomsCounter < 10)
        {
            Instantiate(minion01, transform);
        }
            
        else if (gControl.roomsCounter > 9 && gControl.roomsCounter < 19)
        {
            Instantiate(minion02, transform);
        }
           
        else if (gControl.roomsCounter > 18 && gControl.roomsCounter < 29)
        {
            Instantiate(minion02, transform);
        }
           
        else if (gControl.roomsCounter > 28 && gControl.roomsCounter < 39)
        {
            Instantiate(minion02, transform);
        }
           
        else if (gControl.roomsCounter > 38 && gControl.roomsCounter < 49)
        {
            Instantiate(minion02, transform);
        }
            
        else if (gControl.roomsCounter == 49)
        {
            // The int overload of Random.Range excludes its upper bound, so the draw is 1 to 15,
            // one value for each branch below.
            int finalMinion = Random.Range(1, 16);
            if (finalMinion == 1)
                Instantiate(finalminion01, transform);
            else if (finalMinion == 2)
                Instantiate(finalminion02, transform);
            else if (finalMinion == 3)
                Instantiate(finalminion03, transform);
            else if (finalMinion == 4)
                Instantiate(finalminion04, transform);
            else if (finalMinion == 5)
                Instantiate(finalminion05, transform);
            else if (finalMinion == 6)
                Instantiate(finalminion06, transform);
            else if (finalMinion == 7)
                Instantiate(finalminion07, transform);
            else if (finalMinion == 8)
                Instantiate(finalminion08, transform);
            else if (finalMinion == 9)
                Instantiate(finalminion09, transform);
            else if (finalMinion == 10)
                Instantiate(finalminion10, transform);
            else if (finalMinion == 11)
                Instantiate(finalminion11, transform);
            else if (finalMinion == 12)
                Instantiate(finalminion12, transform);
            else if (finalMinion == 13)
                Instantiate(finalminion13, transform);
            else if (finalMinion == 14)
                Instantiate(finalminion14, transform);
            else if (finalMinion == 15)
                Instantiate(finalminion15, transform);
        }

        // Plays Jump once. On completion it queues a looping Idle1 and shows the attack button.
        // The flag-down animation plays only while attackBStatus is "hidden". The status is then
        // set to "active", so later calls skip the flag animation.
        TrackEntry trackEntry = GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Jump", false);
        trackEntry.Complete += delegate
        {
            GameObject.FindGameObjectWithTag("minion").GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Idle1", true, 0f);
            print("AttackButton zde");
            gControl.attackButton.SetActive(true);
            if (gControl.attackBStatus == "hidden")
            {
                gControl.attackBStatus = "active";
                TrackEntry trackEntry1 = gControl.attackButtonAnimation.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "flag down", false);
                trackEntry1.Complete += delegate
                {
                    gControl.attackButtonAnimation.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "flag idle", true, 0f);
                };
            }
        };
        print(GameObject.FindGameObjectWithTag("minion").name);
    }

    void OnDisableX()
    {
        Debug.Log("Minion_Script: script was disabled");
    }

    public GameObject MinionBorn()
    {
        GameObject prefabRemove = GameObject.FindGameObjectWithTag("minion");
        if (prefabRemove != null)
        {
            minionValues.SetActive(false);
            Destroy(prefabRemove);
        }

        GameObject _loadMinion = null;

        // Example: roomsCounter 25 falls in the 19 to 28 band, giving minion03 with attack,
        // defence and life maxima of 2, 2 and 2. A value below 0 also takes this first branch. A
        // value above 49 matches no branch, so the method returns null and leaves the maxima
        // unchanged.
        if (gControl.roomsCounter < 10)
        {
            _loadMinion = minion01;
            gControl.minionAValueMax = 1; gControl.minionDValueMax = 1; gControl.minionLifeMax = 1;
        }
        
        else if (gControl.roomsCounter > 9 && gControl.roomsCounter < 19)
        {
            _loadMinion = minion02;
            gControl.minionAValueMax = 2; gControl.minionDValueMax = 1; gControl.minionLifeMax = 2;
        }
           
        else if (gControl.roomsCounter > 18 && gControl.roomsCounter < 29)
        {
            _loadMinion = minion03;
            gControl.minionAValueMax = 2; gControl.minionDValueMax = 2; gControl.minionLifeMax = 2;
        }
            
        else if (gControl.roomsCounter > 28 && gControl.roomsCounter < 39)
        {
            _loadMinion = minion04;
            gControl.minionAValueMax = 3; gControl.minionDValueMax = 2; gControl.minionLifeMax = 3;
        }
            
        else if (gControl.roomsCounter > 38 && gControl.roomsCounter < 49)
        {
            _loadMinion = minion05;
            gControl.minionAValueMax = 3; gControl.minionDValueMax = 3; gControl.minionLifeMax = 3;
        }
            
        else if (gControl.roomsCounter == 49)
        {
            // Every final prefab shares the 3/3/3 maxima, set here before the draw.
            gControl.minionAValueMax = 3; gControl.minionDValueMax = 3; gControl.minionLifeMax = 3;
            int finalMinion = Random.Range(1, 16);
            if (finalMinion == 1)
                _loadMinion = finalminion01;
            else if (finalMinion == 2)
                _loadMinion = finalminion02;
            else if (finalMinion == 3)
                _loadMinion = finalminion03;
            else if (finalMinion == 4)
                _loadMinion = finalminion04;
            else if (finalMinion == 5)
                _loadMinion = finalminion05;
            else if (finalMinion == 6)
                _loadMinion = finalminion06;
            else if (finalMinion == 7)
                _loadMinion = finalminion07;
            else if (finalMinion == 8)
                _loadMinion = finalminion08;
            else if (finalMinion == 9)
                _loadMinion = finalminion09;
            else if (finalMinion == 10)
                _loadMinion = finalminion10;
            else if (finalMinion == 11)
                _loadMinion = finalminion11;
            else if (finalMinion == 12)
                _loadMinion = finalminion12;
            else if (finalMinion == 13)
                _loadMinion = finalminion13;
            else if (finalMinion == 14)
                _loadMinion = finalminion14;
            else if (finalMinion == 15)
                _loadMinion = finalminion15;
        }

        return _loadMinion;
    }

    public void DestroyMinion()
    {
        // If no tagged minion exists, nothing changes, including the minion flag and the reflect
        // effect.
        GameObject prefabRemove = GameObject.FindGameObjectWithTag("minion");
        if (prefabRemove != null)
        {
            minionValues.SetActive(false);
            gControl.reflectEffMinion.SetActive(false);
            // The minion flag is cleared only when an object was actually removed.
            Destroy(prefabRemove);
            gControl.minion = false;
        }
    }
}
