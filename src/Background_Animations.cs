/*
 * Start has an empty body, so this component does nothing.
 */
using UnityEngine;

public class Background_Animations : MonoBehaviour
{
    void Start()
    {
        
    }
}
