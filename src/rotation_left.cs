/*
 * Spins the object about its local z axis at speed degrees per second.
 */
using UnityEngine;

public class rotation_left : MonoBehaviour {

    public int speed = 10;
    
    void Update () {
        transform.Rotate(Vector3.forward * Time.deltaTime * speed);
    }
}
