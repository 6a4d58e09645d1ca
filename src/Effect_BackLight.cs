/*
 * Spins the first two children in opposite directions at ten degrees per second.
 */
using UnityEngine;

public class Effect_BackLight : MonoBehaviour {
    void FixedUpdate() {
        // 회전 효과
        transform.GetChild( 0 ).Rotate( 0 , 0 , Time.deltaTime * -10f );
        transform.GetChild( 1 ).Rotate( 0 , 0 , Time.deltaTime * 10f );
    }
}
