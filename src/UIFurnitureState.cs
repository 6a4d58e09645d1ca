/*
 * Shows the chosen variant of one kind of furniture, using the index saved in PlayerPrefs under
 * the kind's name. Setting checks that index against the owned furniture in GameData and falls
 * back to 0, saving it, when no owned entry matches. SetIndexOfFurniture shows a given index
 * without checks or saving. The cat uses a Spine skeleton whose animation is named by the index;
 * every other kind uses PackedSprite animations.
 */
using UnityEngine;

/// <summary>
/// UI_FurnitureState
/// </summary>
public class UIFurnitureState : MonoBehaviour
{
    public CV.furniture whatKind;

    [HideInInspector]
    public void Setting(bool ByClick)
    {
        int index = PlayerPrefs.GetInt(whatKind.ToString(), 0);
        bool IsFit = false;

        // A saved index counts only if an owned entry has both this kind's number and that index.
        for (int i = 0; i < GameData.furniture.Count; i++) {
            if (GameData.furniture[i].Number == (int)whatKind) {
                if (GameData.furniture[i].Index == index) {
                    IsFit = true;
                    break;
                }
            }
        }

        if (!IsFit) {
            index = 0;
            PlayerPrefs.SetInt(whatKind.ToString(), 0);
        }

        if (whatKind != CV.furniture.CAT) {
            // Passing true includes inactive children, so hidden sprites switch variant too.
            PackedSprite[] sprite = this.GetComponentsInChildren<PackedSprite>(true);
            if (sprite != null) {
                // 현재 setting하는 값에 Index를 넣는다
                for (int i = 0; i < sprite.Length; i++) {
                    sprite[i].PlayAnim(index);
                }
            }
        } else {
            // 이곳에서 processing해줌
            SkeletonAnimation theAnim = GetComponent<SkeletonAnimation>();
            if (theAnim != null) {
                theAnim.state.ClearTracks();
                // Track 0 loops the animation named by the index digits, e.g. "2" for index 2.
                theAnim.state.SetAnimation(0, index.ToString(), true);
            }

            // Only a click tells Mng_Cat to set the cat's return time for this index.
            if (ByClick) {
                if (Mng_Cat.Instance != null) {
                    Mng_Cat.Instance.SetCatReturnTime(index);
                }
            }
        }
    }

    public void SetIndexOfFurniture(int index)
    {
        if (whatKind != CV.furniture.CAT) {
            PackedSprite[] sprite = this.GetComponentsInChildren<PackedSprite>(true);
            if (sprite != null) {
                // 현재 setting하는 값에 Index를 넣는다
                for (int i = 0; i < sprite.Length; i++) {
                    sprite[i].PlayAnim(index);
                }
            }
        } else {
            // 이곳에서 processing해줌
            SkeletonAnimation theAnim = GetComponent<SkeletonAnimation>();
            if (theAnim != null) {
                theAnim.state.ClearTracks();
                theAnim.state.SetAnimation(0, index.ToString(), true);
            }
        }
    }
}
