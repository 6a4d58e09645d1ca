/*
 * Places three background layers once at startup, then removes this component. Each
 * BGObjectManager spreads its transforms evenly across MovingWidthRate of the screen width,
 * starting from the left edge of a band centered on x = 0, at random heights within a band and at
 * a fixed z.
 */
using UnityEngine;

public class Mng_BG : MonoBehaviour
{
    public BGObjectManager ObjectsTop;
    public BGObjectManager ObjectsCenter;
    public BGObjectManager ObjectsBottom;

    float HalfScreenWidth;

    void Start()
    {
        Init();
    }

	public void Init()
    {
        transform.position = Vector3.zero;

        HalfScreenWidth = Screen.width * 0.5f;
        
        ObjectsTop.InitialAllocate();
        ObjectsCenter.InitialAllocate();
        ObjectsBottom.InitialAllocate();

        // This destroys only this component; the GameObject and the placed layers remain.
        Destroy(this);
    }
}

[System.Serializable]
public class BGObjectManager
{
    public Transform[] Tf_Objects;
    public float MovingWidthRate;

    public float MinHeightRate;
    public float MaxHeightRate;

    public float ZLayer;
    
    public void InitialAllocate()
    {
        // A null or empty array leaves that layer untouched.
        if (Tf_Objects == null || Tf_Objects.Length <= 0) return;

        Vector3 TmpVec = Vector3.zero;

        // With a width of 1000, a rate of 1.2 and 4 objects, the gap is 300 and the row starts at
        // -600. Half the time it is shifted by one gap, giving -300, 0, 300, 600.
        float GapBetweenObjects = Screen.width * MovingWidthRate / Tf_Objects.Length;
        float XPos = Screen.width * -0.5f * MovingWidthRate;
        if (Random.Range(0f, 1f) < 0.5f) XPos += GapBetweenObjects;

        for (int i = 0; i < Tf_Objects.Length; i++)
        {
            TmpVec.x = XPos + (GapBetweenObjects * i);
            // Height fractions are shifted by 0.5 so that 0.5 maps to y = 0: 0.8 on an 800-pixel
            // screen gives 240.
            TmpVec.y = (Random.Range(MinHeightRate, MaxHeightRate) - 0.5f) * Screen.height;
            
            TmpVec.z = ZLayer;

            Tf_Objects[i].position = TmpVec;
        }
    }
}
