/*
 * Destroys an effect object two seconds after Init, or at once if it is disabled first.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour {
    
    public void Init() {
        Destroy( gameObject , 2 );
    }

    // Camera를 끌 경우.. Destroy
    void OnDisable() {
        Destroy( gameObject );
    }
}
