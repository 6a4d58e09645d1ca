/*
 * Places the object at a screen-relative anchor: (0.5,0.5) maps to the origin, (1,1) to half the
 * screen size, with Layer as z.
 */
using UnityEngine;

public class SetUI : MonoBehaviour
{
    public Vector2 Anchor;
    public float Layer;
    // Use this for initialization
    void Start()
    {
        Vector3 target = Vector3.zero;
        target.x = (Anchor.x - 0.5f) * Screen.width;
        target.y = (Anchor.y - 0.5f) * Screen.height;
        target.z = Layer;
        this.transform.position = target;
    }
}
