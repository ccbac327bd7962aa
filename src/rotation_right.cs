/*
 * Spins the object about its local z axis, opposite to rotation_left, at speed degrees per second.
 */
using UnityEngine;

public class rotation_right : MonoBehaviour
{

    public int speed = 20;

    void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * speed);
    }
}
