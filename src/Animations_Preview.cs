/*
 * Lets a viewer step a Spine character through equipment and animations from the keyboard. Each
 * Space press equips the attachment tied to counter, which advances on release; after the last
 * step the six equipment slots are emptied and the cycle restarts. W, T, R, Y, I, E, Q and U each
 * start a looping clip on track 0, and E, Q and U pick between two clips by whether the tag is
 * "hero".
 */
using UnityEngine;
using Spine.Unity;

public class Animations_Preview : MonoBehaviour
{
    public GameObject character;

    /// <summary>
    /// Read on Space down and advanced on Space up; it starts at 0, so the first press equips
    /// nothing.
    /// </summary>
    int counter;

    void Update()
    {
        // Steps 0, 3 and 9 have no branch. From a fresh start the presses give nothing, Club,
        // Shoulder Armor, nothing, Knife, right then left knee protector, Sword, Helmet, nothing,
        // Armor.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            if (counter == 1)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Weapon", "Club");
            }
            else if (counter == 2)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Shoulder Armor", "Shoulder Armor");
            }
            else if (counter == 4)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Weapon", "Knife");                
            }
            else if (counter == 5)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Right Knee Protector", "Right Knee Protector");
            }
            else if (counter == 6)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Left Knee Protector", "Left Knee Protector");
            }
            else if (counter == 7)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Weapon", "Sword");
            }
            else if (counter == 8)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Helmet", "Helmet");
            }
            else if (counter == 10)
            {
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Armor", "Armor");
            }
        }

        if(Input.GetKeyUp(KeyCode.Space))
        {
            // After step 10 the next release empties every slot used above and sets counter to 0.
            // The increment turns that into 1, so the cycle resumes at Club rather than at the
            // empty step 0.
            if (counter > 10)
            {
                counter = 0;
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Weapon", null);
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Armor", null);
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Helmet", null);
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Right Knee Protector", null);
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Left Knee Protector", null);
                character.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("Shoulder Armor", null);
            }
            counter++;
        }


        // This is an else-if chain. If several keys go down in one frame, only the first in the
        // order W, T, R, Y, I, E, Q, U plays, and the new clip replaces whatever ran on track 0.
        if (Input.GetKeyDown(KeyCode.W))
        {
            character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Idle1", true);
        }
        else if (Input.GetKeyDown(KeyCode.T))
        {
            character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Attack", true);
        }
        else if (Input.GetKeyDown(KeyCode.R))
        { 
            character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Defend", true);
        }
        else if (Input.GetKeyDown(KeyCode.Y))
        {
            character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Hit", true);
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Death", true);
        }
        else if (Input.GetKeyDown(KeyCode.E))
        {
            // Non-hero characters sleep on E while the hero walks.
            if(character.tag != "hero")
            {
                character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Sleep", true);
            }
            else
            {
                character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Walk", true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Q))
        {
            if (character.tag == "hero")
            {
                character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Spell", true);
            }
            else
            {
                character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Jump", true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.U))
        {
            if (character.tag == "hero")
            {
                character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Waving", true);
            }
            else
            {
                character.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Paralyzed", true);
            }
        }
    }
}
