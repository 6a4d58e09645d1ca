/*
 * Hides GO_Normal at start when the earth position is OceanHero, and shows it in every other case.
 */
using UnityEngine;

public class BG_Earth : MonoBehaviour
{
    public GameObject GO_Normal;

    void Start()
    {
        if (Mng_Earth.earthPos == EarthPos.OceanHero)
        {
            GO_Normal.SetActive(false);
        }
        else
        {
            GO_Normal.SetActive(true);
        }
    }
}
