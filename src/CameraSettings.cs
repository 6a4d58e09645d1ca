/*
 * Makes the attached camera orthographic, with one world unit per screen pixel.
 */
using UnityEngine;

public class CameraSettings : MonoBehaviour {

    void Awake() {
        camera.orthographic = true;
        camera.orthographicSize = Screen.height * .5f;
    }

}
