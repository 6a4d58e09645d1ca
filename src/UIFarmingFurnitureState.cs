/*
 * Claims the farming reward for its furniture kind, passing the index saved in PlayerPrefs under
 * the kind's name (0 if unset), only when Mng_FarmingHome exists and allows looting.
 */
using UnityEngine;

/// <summary>
/// UI_Farming_FurnitureState
/// </summary>
public class UIFarmingFurnitureState : MonoBehaviour
{
    public CV.furniture whatKind;

    public void GetReward()
    {
        if (Mng_FarmingHome.Instance != null) {
            if (Mng_FarmingHome.Instance.IsAvailableLootAction()) {
                int index = PlayerPrefs.GetInt(whatKind.ToString(), 0);
                Mng_FarmingHome.Instance.GetReward(whatKind, index);
            }
        }
    }
}
