using UnityEngine;

public class StateDottedDamaged
{
    //태양의 돋보기 스테이지 Index
    public int ComboIndex;
    /// <summary>
    /// Damage per tick until EndTime in play time.
    /// </summary>
    public float Damage;
    public float EndTime;
}
