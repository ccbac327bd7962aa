/*
 * Slides between four hero panels on a selection screen, in the order barbar, sorcerer, thief,
 * paladin, with one normally active at the centre. Update turns a long horizontal mouse drag into
 * a direction and hands it to SwitchHero. SwitchHero starts two MoveHero coroutines: one carries
 * the active hero off to a side and deactivates it, the other activates its neighbour and brings
 * it to the centre. The shared moving flag blocks new swipes until the outgoing hero finishes, and
 * setting selected stops any slide in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Select_Hero_Manager : MonoBehaviour
{
    /// <summary>
    /// Raised by MoveHero and cleared only by the outgoing hero's coroutine, so swipes stay blocked
    /// until that hero is hidden.
    /// </summary>
    public bool moving;
    /// <summary>
    /// Once true, every running slide stops at its next fixed step; nothing here resets it.
    /// </summary>
    public bool selected;
    public GameObject positionLeft;
    public GameObject positionCenter;
    public GameObject positionRight;
    public GameObject barbar;
    public GameObject sorcerer;
    public GameObject thief;
    public GameObject paladin;
    public GameObject rightArrow;
    public GameObject leftArrow;
    Vector3 screenPointA;
    Vector3 screenPointB;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            screenPointA = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0) && !moving)
        {
            screenPointB = Input.mousePosition;
            // Only horizontal travel counts: a press at x 500 released at 250 is a 250-pixel
            // swipe, while drags of 199 pixels or less do nothing.
            var distance = Mathf.Abs(screenPointA.x - screenPointB.x);
            if (screenPointA.x > screenPointB.x && distance > 199f) //left
            {
                SwitchHero("left");

            }
            else if (screenPointA.x < screenPointB.x && distance > 199f)//right
            {
                SwitchHero("right");
            }
        }
    }
    /// <summary>
    /// The first active hero in check order decides the move, so this relies on only one hero being
    /// active; at the ends (paladin swiped left, barbar swiped right) no branch matches and nothing
    /// changes.
    /// </summary>
    public void SwitchHero(string direction)
    {

        if (direction == "left")
        {
            if (barbar.activeSelf)
            {
                StartCoroutine(MoveHero(barbar, positionCenter.transform.position, positionLeft.transform.position, true));
                StartCoroutine(MoveHero(sorcerer, positionRight.transform.position, positionCenter.transform.position, false));
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
            }
            else if (sorcerer.activeSelf)
            {
                StartCoroutine(MoveHero(sorcerer, positionCenter.transform.position, positionLeft.transform.position, true));
                StartCoroutine(MoveHero(thief, positionRight.transform.position, positionCenter.transform.position, false));
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
            }
            else if (thief.activeSelf)
            {
                StartCoroutine(MoveHero(thief, positionCenter.transform.position, positionLeft.transform.position, true));
                StartCoroutine(MoveHero(paladin, positionRight.transform.position, positionCenter.transform.position, false));
                leftArrow.SetActive(true);
                // Paladin is last, so the right arrow hides.
                rightArrow.SetActive(false);
            }
        }
        else if (direction == "right")
        {
            if (paladin.activeSelf)
            {
                StartCoroutine(MoveHero(paladin, positionCenter.transform.position, positionRight.transform.position, true));
                StartCoroutine(MoveHero(thief, positionLeft.transform.position, positionCenter.transform.position, false));
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
            }
            else if (sorcerer.activeSelf)
            {
                StartCoroutine(MoveHero(sorcerer, positionCenter.transform.position, positionRight.transform.position, true));
                StartCoroutine(MoveHero(barbar, positionLeft.transform.position, positionCenter.transform.position, false));
                // Barbar is first, so the left arrow hides.
                leftArrow.SetActive(false);
                rightArrow.SetActive(true);
            }
            else if (thief.activeSelf)
            {
                StartCoroutine(MoveHero(thief, positionCenter.transform.position, positionRight.transform.position, true));
                StartCoroutine(MoveHero(sorcerer, positionLeft.transform.position, positionCenter.transform.position, false));
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
            }
        }
    }

    IEnumerator MoveHero(GameObject objectToMove, Vector3 a, Vector3 b, bool turnOff)
    {
        moving = true;
        if (!turnOff)
        {
            objectToMove.SetActive(true);
        }
        float speed = 20f;
        bool breaked = false;
        // Path fraction per fixed step: a 10-unit path with a 0.02 s step gives 20/10*0.02 = 0.04,
        // about 25 steps or half a second.
        var step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        float t = 0;
        while (t <= 1.0f)
        {
            // On abort the incoming hero hides at once; the outgoing one skips the snap below but
            // is still hidden and clears moving.
            if (selected)
            {
                print("selected");
                breaked = true;
                if (!turnOff)
                {
                    objectToMove.SetActive(false);
                }
                break;
            }
            t += step; // Goes from 0 to 1, incrementing by step each time
            objectToMove.transform.position = Vector3.Lerp(a, b, t); // Move objectToMove closer to b
            yield return new WaitForFixedUpdate();         // Leave the routine and return here in the next fixed update
        }
        if (!breaked)
        {
            objectToMove.transform.position = b;
        }
        if (turnOff)
        {
            objectToMove.SetActive(false);
            moving = false;
        }
            
    }

}
