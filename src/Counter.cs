/*
 * Shows one of four sprites according to counter01, which is public and is not changed here, so it
 * must be set before ChangeByCounter is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    public int counter01;
    public GameObject sprite01;
    public GameObject sprite02;
    public GameObject sprite03;
    public GameObject sprite04;


    public void ChangeByCounter()
    {
        // The mapping runs backwards: 3 shows sprite01 and 0 shows sprite04; any other value,
        // including negatives or values above 3, leaves all four sprites as they were.
        if (counter01 == 3)
        {
            sprite01.SetActive(true);
            sprite02.SetActive(false);
            sprite03.SetActive(false);
            sprite04.SetActive(false);
        }
        else if (counter01 == 2)
        {
            sprite01.SetActive(false);
            sprite02.SetActive(true);
            sprite03.SetActive(false);
            sprite04.SetActive(false);
        }
        else if (counter01 == 1)
        {
            sprite01.SetActive(false);
            sprite02.SetActive(false);
            sprite03.SetActive(true);
            sprite04.SetActive(false);
        }
        else if (counter01 == 0)
        {
            sprite01.SetActive(false);
            sprite02.SetActive(false);
            sprite03.SetActive(false);
            sprite04.SetActive(true);
        }
    }
}
