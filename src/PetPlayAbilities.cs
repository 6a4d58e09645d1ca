using UnityEngine;

#region PetPlayAbilities
public class PetPlayAbilities 
{
    public int Properties;
    public int TotalClass;
    /// <summary>
    /// 펫이 가지고 있는 특성 값.
    /// </summary>
    public float Value0;
    /// <summary>
    /// 펫이 가지고 있는 특성 값.
    /// </summary>
    public float Value1;
    /// <summary>
    /// 펫이 가지고 있는 특성 값.
    /// </summary>
    public float Value2;

    /// <summary>
    /// Maps TotalClass to a skill level that rises by one every two classes after the first: 1
    /// gives 0, 2-3 give 1, 4-5 give 2, 6-7 give 3, 8 gives 4. Any other value, including 0,
    /// returns 0.
    /// </summary>
    public int GetSkillLevel ()
    {
        int sl = 0 ;
        switch( TotalClass )
        {
            case 1 : sl = 0 ; break ;
            case 2 : sl = 1 ; break ;
            case 3 : sl = 1 ; break ;
            case 4 : sl = 2 ; break ;
            case 5 : sl = 2 ; break ;
            case 6 : sl = 3 ; break ;
            case 7 : sl = 3 ; break ;
            case 8 : sl = 4 ; break ;
        }
        return sl ;
    }
}
#endregion
