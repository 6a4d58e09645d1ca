/*
 * Holds a reference to a day label; its Start is empty, so it sets no text or motion itself.
 */
using UnityEngine;

public class TextDay : MonoBehaviour {

    #region Variables
    public SpriteText Lbl_Day;
    #endregion

    #region Standards

    // Use this for initialization
    void Start() {

    }
    #endregion
}
