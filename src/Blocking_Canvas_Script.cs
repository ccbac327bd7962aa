/*
 * Toggles two button objects. blockingButton is shown or hidden, either directly or after a delay,
 * while hiding enterButton also tells the Game Controller object to enter the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blocking_Canvas_Script : MonoBehaviour
{
    public GameObject blockingButton;
    public GameObject enterButton;

    public void Unblock()
    {
        blockingButton.SetActive(false);
    }

    /// <summary>
    /// Must be run with StartCoroutine; calling it directly only builds the iterator and changes
    /// nothing.
    /// </summary>
    public IEnumerator UnblockAfterTime(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);
        blockingButton.SetActive(false);
        yield return null;
    }

    public void Block()
    {
        blockingButton.SetActive(true);
    }

    public void BlockAndWait()
    {
        enterButton.SetActive(true);
    }

    public void UnblockAndEnter()
    {
        enterButton.SetActive(false);
        GameObject.Find("Game Controller").GetComponent<Game_Controller>().EnterDoor();
    }

    IEnumerator SetBlockOff()
    {
        yield return new WaitForFixedUpdate();
        blockingButton.SetActive(false);
    }
}
