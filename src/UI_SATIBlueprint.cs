/*
 * Shows exactly one of five blueprint images for types 1 to 5 and hides the rest. It then
 * refreshes the visible one with the type and a bone count, which is 8 for type 1 and 12 for the
 * others.
 */
using UnityEngine;

public class UI_SATIBlueprint : MonoBehaviour {
    public UI_Blueprint_ImageSetting SATI1;
    public UI_Blueprint_ImageSetting SATI2;
    public UI_Blueprint_ImageSetting SATI3;
    public UI_Blueprint_ImageSetting SATI4;
    public UI_Blueprint_ImageSetting SATI5;

    public void Refresh(int type)
    {
        int boneNumber = 0;
        UI_Blueprint_ImageSetting curSetting = null;

        // Only types 1 to 5 are handled. Any other value leaves curSetting null, so the call below
        // throws NullReferenceException and no visibility changes.
        switch (type)
        {
            case 1://SNOW
                SATI1.gameObject.SetActive(true);
                SATI2.gameObject.SetActive(false);
                SATI3.gameObject.SetActive(false);
                SATI4.gameObject.SetActive(false);
                SATI5.gameObject.SetActive(false);
                boneNumber = 8;
                curSetting = SATI1;
                break;
            case 2://ICE
                SATI1.gameObject.SetActive(false);
                SATI2.gameObject.SetActive(true);
                SATI3.gameObject.SetActive(false);
                SATI4.gameObject.SetActive(false);
                SATI5.gameObject.SetActive(false);
                boneNumber = 12;
                curSetting = SATI2;
                break;
            case 3://CHEST
                SATI1.gameObject.SetActive(false);
                SATI2.gameObject.SetActive(false);
                SATI3.gameObject.SetActive(true);
                SATI4.gameObject.SetActive(false);
                SATI5.gameObject.SetActive(false);
                boneNumber = 12;
                curSetting = SATI3;
                break;
            case 4://BOOT
                SATI1.gameObject.SetActive(false);
                SATI2.gameObject.SetActive(false);
                SATI3.gameObject.SetActive(false);
                SATI4.gameObject.SetActive(true);
                SATI5.gameObject.SetActive(false);
                boneNumber = 12;
                curSetting = SATI4;
                break;
            case 5://GLOVE
                SATI1.gameObject.SetActive(false);
                SATI2.gameObject.SetActive(false);
                SATI3.gameObject.SetActive(false);
                SATI4.gameObject.SetActive(false);
                SATI5.gameObject.SetActive(true);
                boneNumber = 12;
                curSetting = SATI5;
                break;
        }

        // For example, type 3 ends with SATI3.Refresh(3, 12).
        curSetting.Refresh(type, boneNumber);
    }
}
