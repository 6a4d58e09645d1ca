/*
 * Moves the object in x, and in y unless freezeY is set, from the device accelerometer, damping
 * the previous position on each physics step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveIt : MonoBehaviour
{
    public bool reversedirection;//true makes it go the oppisite way
    public bool freezeY;//true freezes the up and down movement
    public float deceleration = .4f;
    public float sensitivity = 60;
    int direction = 1;
    Vector3 v = Vector3.zero;

    IEnumerator Start()
    {
        if (reversedirection) { direction = -1; };

        v = transform.position;

        yield return null;
    }

    void FixedUpdate()
    {
        // Each step keeps deceleration times the last value and adds the tilt; with 0.4,
        // sensitivity 60 and a steady tilt of 0.1, x settles at 6/0.6 = 10, while z stays where it
        // started.
        v.x = v.x * deceleration + Input.acceleration.x * sensitivity * direction;
        if (!freezeY)
        {
            v.y = v.y * deceleration + Input.acceleration.y * sensitivity * direction;
        }

        transform.position = v;
    }
}
