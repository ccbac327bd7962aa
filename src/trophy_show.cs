/*
 * Swaps the trophy displayed on a show table. ShowBossTrophy first destroys every object tagged
 * "trophy", then instantiates the prefab for bossNumber 1 to 16 under placeForTrophy. A number
 * outside that range only clears the table. For bosses 1 and 2 it also prints the localized boss
 * name from I18n.Fields.
 */
using UnityEngine;

public class trophy_show : MonoBehaviour
{
    public GameObject placeForTrophy;
    public GameObject trophyShowTable;
    public GameObject trophyButton;

    /// <summary>
    /// One prefab per boss, chosen by bossNumber in ShowBossTrophy: trophyBoss01 for 1 through
    /// trophyBoss16 for 16.
    /// </summary>
    public GameObject trophyBoss01;
    public GameObject trophyBoss02;
    public GameObject trophyBoss03;
    public GameObject trophyBoss04;
    public GameObject trophyBoss05;
    public GameObject trophyBoss06;
    public GameObject trophyBoss07;
    public GameObject trophyBoss08;
    public GameObject trophyBoss09;
    public GameObject trophyBoss10;
    public GameObject trophyBoss11;
    public GameObject trophyBoss12;
    public GameObject trophyBoss13;
    public GameObject trophyBoss14;
    public GameObject trophyBoss15;
    public GameObject trophyBoss16;



    public void ShowBossTrophy(int bossNumber)
    {
        // The tagged objects are gathered before the new trophy is created, so a new copy tagged
        // "trophy" is not destroyed with the old ones; Destroy itself takes effect at the end of
        // the frame.
        GameObject[] killTrophies = GameObject.FindGameObjectsWithTag("trophy");
        for (int i = 0; i < killTrophies.Length; i++)
        {
            Destroy(killTrophies[i]);
        }


        // Example: bossNumber 3 clears the table and creates trophyBoss03, while bossNumber 0 or
        // 17 leaves the table empty.
        if (bossNumber == 1)
        {
            Instantiate(trophyBoss01, placeForTrophy.transform);
            print(I18n.Fields["boss01name"]);
        }
         else if (bossNumber == 2)
        {
            Instantiate(trophyBoss02, placeForTrophy.transform);
            print(I18n.Fields["boss02name"]);
        }
        else if (bossNumber == 3)
        {
            Instantiate(trophyBoss03, placeForTrophy.transform);
        }
        else if (bossNumber == 4)
        {
            Instantiate(trophyBoss04, placeForTrophy.transform);
        }
        else if (bossNumber == 5)
        {
            Instantiate(trophyBoss05, placeForTrophy.transform);
        }
        else if (bossNumber == 6)
        {
            Instantiate(trophyBoss06, placeForTrophy.transform);
        }
        else if (bossNumber == 7)
        {
            Instantiate(trophyBoss07, placeForTrophy.transform);
        }
        else if (bossNumber == 8)
        {
            Instantiate(trophyBoss08, placeForTrophy.transform);
        }
        else if (bossNumber == 9)
        {
            Instantiate(trophyBoss09, placeForTrophy.transform);
        }
        else if (bossNumber == 10)
        {
            Instantiate(trophyBoss10, placeForTrophy.transform);
        }
        else if (bossNumber == 11)
        {
            Instantiate(trophyBoss11, placeForTrophy.transform);
        }
        else if (bossNumber == 12)
        {
            Instantiate(trophyBoss12, placeForTrophy.transform);
        }
        else if (bossNumber == 13)
        {
            Instantiate(trophyBoss13, placeForTrophy.transform);
        }
        else if (bossNumber == 14)
        {
            Instantiate(trophyBoss14, placeForTrophy.transform);
        }
        else if (bossNumber == 15)
        {
            Instantiate(trophyBoss15, placeForTrophy.transform);
        }
        else if (bossNumber == 16)
        {
            // Last case; supporting a seventeenth boss needs a new prefab field and another
            // branch.
            Instantiate(trophyBoss16, placeForTrophy.transform);
        }

    }
}
