/*
 * Sets this object's local scale once in Awake from the screen size, then removes this component.
 * With IsCube, the scale components are pixel sizes: the screen size, or TextureSize for an axis
 * that is not fitted. Otherwise they are ratios of screen size to TextureSize. ResizeWidth and
 * ResizeHeight pick the axes to fit, and KeepOriginRate scales the other axis in proportion. With
 * neither flag set, the scale stays one.
 */
using UnityEngine;

public class ResizeToScreenSize : MonoBehaviour
{
    public Vector2 TextureSize;

    public bool ResizeWidth;
    public bool ResizeHeight;
    public bool KeepOriginRate;
    public bool IsCube;

    void Awake()
    {
        Vector3 TmpVec = Vector3.one;
        if (IsCube)
        {
            if (ResizeWidth && ResizeHeight)
            {
                TmpVec = new Vector3(Screen.width, Screen.height, 1f);
            }
            else if (ResizeWidth)
            {
                if (KeepOriginRate)
                {
                    // With a screen 1080 wide and a 540x300 texture, the height is 300 * 2 = 600,
                    // giving a scale of (1080, 600, 1).
                    TmpVec = new Vector3(Screen.width, TextureSize.y * (Screen.width / TextureSize.x), 1f);
                }
                else
                {
                    TmpVec = new Vector3(Screen.width, TextureSize.y, 1f);
                }
            }
            else if (ResizeHeight)
            {
                if (KeepOriginRate)
                {
                    // The same rule applies with height: a screen 1920 high and a 540x960 texture
                    // give (1080, 1920, 1).
                    TmpVec = new Vector3(TextureSize.x * (Screen.height / TextureSize.y), Screen.height, 1f);
                }
                else
                {
                    TmpVec = new Vector3(TextureSize.x, Screen.height, 1f);
                }
            }
        }
        else
        {
            //For Plane
            float WidthRate = Screen.width / TextureSize.x;
            // TextureSize must be nonzero on both axes for these ratios to be finite. A 1920x1080
            // screen and a 960x540 texture give 2 and 2.
            float HeightRate = Screen.height / TextureSize.y;
            if (ResizeWidth && ResizeHeight)
            {
                TmpVec = new Vector3(WidthRate, HeightRate, 1f);
            }
            else if (ResizeWidth)
            {
                if (KeepOriginRate)
                {
                    // Keeping the ratio here scales all three axes, including z, by the width
                    // ratio.
                    TmpVec = Vector3.one * WidthRate;
                }
                else
                {
                    TmpVec = new Vector3(WidthRate, 1f, 1f);
                }
            }
            else if (ResizeHeight)
            {
                if (KeepOriginRate)
                {
                    TmpVec = Vector3.one * HeightRate;
                }
                else
                {
                    TmpVec = new Vector3(1f, HeightRate, 1f);
                }
            }
        }
        transform.localScale = TmpVec;

        // Only this component is removed; the scale it set stays.
        Destroy(this);
    }
}
