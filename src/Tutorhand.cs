/*
 * Animates a tutorial hint hand drawn by its child named HandSprite. The three public IE methods
 * start the matching coroutine on this component: a repeating tap flash, a press that grows and
 * turns red, or a slide toward a zone taken from the TutorElementDragger on Main Camera. Each loop
 * runs until the hand's object is destroyed. Starting a second coroutine runs both at once on the
 * same sprite.
 */
using UnityEngine;
using System.Collections;

public class Tutorhand : MonoBehaviour {

    //INVOKES

    public void SimpleTapIE()
    {
        StartCoroutine(SimpleTap());
    }

    public void LongTapIE()
    {
        StartCoroutine(LongTap());
    }

    public void ShiftCardIE(string where)
    {
        StartCoroutine(ShiftCard(where));
    }

    //ENUMERATORS
    public IEnumerator SimpleTap()
    {
        Transform handSprite = gameObject.transform.Find("HandSprite");
        Color spriteColor = handSprite.GetComponent<SpriteRenderer>().color;
        // One cycle holds full alpha for 0.2 s, then lowers alpha by 0.05 every 0.02 s (about 20
        // steps, or 0.4 s), then pauses 0.4 s at the last near-zero alpha, roughly 1 s per tap.
        // The loop stops only once the object is gone, because a destroyed transform tests false.
        do
        {
            spriteColor.a = 1;
            handSprite.GetComponent<SpriteRenderer>().color = spriteColor;
            yield return new WaitForSeconds(0.2f);

            for (float i = spriteColor.a; i > 0 ; i -= 0.05f)
            {
                yield return new WaitForSeconds(0.02f);
                spriteColor.a = i;
                handSprite.GetComponent<SpriteRenderer>().color = spriteColor;
            }
            yield return new WaitForSeconds(0.4f);
        }
        while (gameObject.transform);

        yield return null;
    }

    public IEnumerator LongTap()
    {
        Transform handSprite = gameObject.transform.Find("HandSprite");
        Color spriteColor = handSprite.GetComponent<SpriteRenderer>().color;

        Color spriteColorInitial = handSprite.GetComponent<SpriteRenderer>().color;

        Vector3 sizeStart = transform.localScale;

        do
        {
            handSprite.GetComponent<SpriteRenderer>().color = spriteColorInitial;
            // Each cycle restarts at 85% of the starting scale and grows by 0.0025 per frame on x
            // and y only, until x is back to its start. For a start scale of 1 that takes 60
            // frames, while green and blue fall by 0.015 per frame from 1 to about 0.1, so the
            // hand turns from white to red.
            transform.localScale = sizeStart * 0.85f;


            float gb = 1f;
            while (transform.localScale.x < sizeStart.x)
            {
                spriteColor.a = 1;
                spriteColor.r = 1;
                spriteColor.g = gb;
                spriteColor.b = gb;
                handSprite.GetComponent<SpriteRenderer>().color = spriteColor;
                gb -= 0.015f;

                transform.localScale += new Vector3(1, 1, 0) * 0.0025f;
                yield return null;
            }

            // Held for 0.5 s, then faded as solid red over about 20 steps of 0.02 s, then a 0.5 s
            // wait before colour and scale reset.
            yield return new WaitForSeconds(0.5f);

            for (float i = 1; i > 0; i -= 0.05f)
            {
                yield return new WaitForSeconds(0.02f);
                spriteColor.a = i;
                spriteColor.r = 1;
                spriteColor.g = 0;
                spriteColor.b = 0;
                handSprite.GetComponent<SpriteRenderer>().color = spriteColor;
            }
            yield return new WaitForSeconds(0.5f);
        }
        while (gameObject.transform);

        yield return null;
    }

    public IEnumerator ShiftCard(string where)
    {
        Transform handSprite = gameObject.transform.Find("HandSprite");

        Vector3 destination = handSprite.transform.position;

        // where must be play, discard, info or levelup; any other text keeps the destination at
        // the hand sprite's current position.
        if (where == "play")
        {
            destination = GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().playCard.transform.position;
        }
        else if (where == "discard")
        {
            destination = GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().dropCard.transform.position;
        }
        else if (where == "info")
        {
            destination = GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().infoAboutCard.transform.position;
        }
        else if (where == "levelup")
        {
            destination = GameObject.Find("Main Camera").GetComponent<TutorElementDragger>().levelUpCard.transform.position;
        }

        // Each pass moves the hand 6% of the remaining distance per frame for about one second of
        // game time, then jumps it back to its parent's position. At 60 fps about 2.5% of the gap
        // is left when it jumps. The hand must have a parent.
        do
        {
            float t = 0;
            float speed = 0.06f;
            while (t < 1)
            {

                transform.position = Vector3.Lerp(transform.position, destination, speed);
                t += Time.deltaTime;
                yield return null;
            }
            transform.position = transform.parent.transform.position;
        }
        while (gameObject.transform);

        yield return null;
    }
}
