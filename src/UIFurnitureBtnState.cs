/*
 * Marks a button with the furniture kind it stands for.
 */
using UnityEngine;

public class UIFurnitureBtnState : MonoBehaviour
{
    public CV.furniture whatKind;
}
