/*
 * Scrolls the main texture horizontally by ScrollingSpeed offset units per second, starting from a
 * random offset between 0 and 1.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour
{
    public float ScrollingSpeed;
    float Offset;

    void Awake()
    {
        Offset = Random.Range(0f, 1f);
        // Reading renderer.material gives this renderer its own material instance, so the offset
        // does not change other renderers.
        renderer.material.SetTextureOffset("_MainTex", new Vector2(Offset, 0f));
    }

    void FixedUpdate()
    {
        Offset += Time.deltaTime * ScrollingSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(Offset, 0f)); 
    }
}
