/*
 * Picks one of two values at random on start and writes it into the y component of the object's
 * rotation quaternion.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSprite : MonoBehaviour
{
    void Start()
    {
        // Integer Random.Range excludes the maximum, so randDir is only ever 1 or 2.
        int randDir = Random.Range(1, 3);
        if (randDir == 1)
        {
            Quaternion temp =transform.rotation;
            temp.y = 180;
            transform.rotation = temp;
        }
        else if(randDir==2)
        {
            Quaternion temp = transform.rotation;
            temp.y = 0;
            transform.rotation = temp;
        }
    }
}
