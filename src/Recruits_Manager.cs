/*
 * Finds every object tagged recruit and the ten named queue markers, then starts each recruit with
 * its index as recruitID. When Launch is 1, the recruits walk in from where they stand (state 1).
 * Otherwise they are placed on their queue slots in state 2. Recruit i uses queuePlaces[i], so a
 * scene with more than ten recruits would index past the array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Recruits_Manager : MonoBehaviour
{
    private GameObject[] recruits;
    public int[] queueID = new int[10];
    public GameObject[] queuePlaces = new GameObject[10];

    // Start is called before the first frame update
    void Start()
    {
        recruits = GameObject.FindGameObjectsWithTag("recruit");

        queuePlaces[0] = GameObject.Find("Queue 01");
        queuePlaces[1] = GameObject.Find("Queue 02");
        queuePlaces[2] = GameObject.Find("Queue 03");
        queuePlaces[3] = GameObject.Find("Queue 04");
        queuePlaces[4] = GameObject.Find("Queue 05");
        queuePlaces[5] = GameObject.Find("Queue 06");
        queuePlaces[6] = GameObject.Find("Queue 07");
        queuePlaces[7] = GameObject.Find("Queue 08");
        queuePlaces[8] = GameObject.Find("Queue 09");
        queuePlaces[9] = GameObject.Find("Queue 10");

        // GetInt returns 0 for a missing key, so the else branch runs unless Launch has been
        // stored as 1.
        if (PlayerPrefs.GetInt("Launch") == 1)
        {
            for (int i = 0; i < recruits.Length; i++)
            {
                recruits[i].GetComponent<Recruit_Script>().recruitID = i;
                recruits[i].GetComponent<Recruit_Script>().recruitActivity = 1;
                // Calling Start here makes the recruit compute its delay and first animation from
                // the ID and activity just set.
                recruits[i].GetComponent<Recruit_Script>().Start();
            }
        }
        else
        {
            for (int i = 0; i < recruits.Length; i++)
            {
                // Recruits are placed directly on their slots, so the first DoSomething call in
                // state 2 chooses between staying there and running off.
                recruits[i].transform.position = queuePlaces[i].transform.position;
                recruits[i].GetComponent<Recruit_Script>().recruitActivity = 2;
                recruits[i].GetComponent<Recruit_Script>().recruitID = i;
                recruits[i].GetComponent<Recruit_Script>().Start();
            }
        }
    }
}
