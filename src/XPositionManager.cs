/*
 * At Start, fills xValues with five distinct random integers and logs each one as it is added.
 * SetRandomValue draws a value; if it is already in the list, it calls itself to draw again
 * instead of adding it. Each top-level call therefore adds exactly one new value.
 */
using UnityEngine;
using System.Collections.Generic;
public class XPositionManager : MonoBehaviour {

    List<int> xValues = new List<int>();

    void Start () {
        for (int i = 0; i < 5; i++) {
            SetRandomValue();
        }
	}
	

    void SetRandomValue( ) {
        bool bCheckValue = true;
        int randomValue = Random.Range(3, -3);

        if (xValues.Count > 0) {
            for (int i = 0; i < xValues.Count; i++) {
                if (xValues[i] == randomValue) {
                    SetRandomValue();
                    bCheckValue = false;
                    break;
                }
            }
        }

        if (bCheckValue) {
            xValues.Add(randomValue);
            FADebug.Log(randomValue);
        }
    }

}
