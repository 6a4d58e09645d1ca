/*
 * Draws an IMGUI login form laid out in fractions of the screen and checks the entered ID and
 * password against fixed client-side values. On a match it loads the next scene, and holding Space
 * skips the check. Once NextScene runs, the form stops drawing and a coroutine loads either the
 * cartoon scene or build index 1, depending on Setting.isCartoonFirst.
 */
using UnityEngine;
using System.Collections;

public class CheckLogin : MonoBehaviour {
    public TestNetwork nw;

    public GUIStyle mStyle;

    public string strId = string.Empty;
    public string strPassword = string.Empty;
    public string strMessage = "Please log in.";


    /// <summary>
    /// Set by NextScene to hide the form for good. A later OnGUI pass in the same frame, or a held
    /// Space, therefore cannot start a second load.
    /// </summary>
    private bool LoginSuccess = false;

    void OnGUI() {
        if( LoginSuccess ) {
            return;
        }

        // 로그인 입력 창 만들기..
        GUI.Label(new Rect(Screen.width / 8 * 1.75f, (Screen.height / 16) * 5, Screen.width / 8, Screen.height / 16), "ID    : ", mStyle);
        GUI.Label(new Rect(Screen.width / 8 * 1.75f, (Screen.height / 16) * 6.5f, Screen.width / 8, Screen.height / 16), "PW  : ", mStyle);
        GUI.Label(new Rect(Screen.width / 8 * 1, (Screen.height / 16) * 12, Screen.width / 8 * 6, Screen.height / 32), strMessage, mStyle);

        strId = GUI.TextField(new Rect(Screen.width / 8 * 2.7f, (Screen.height / 16) * 5, Screen.width / 8 * 3, Screen.height / 16), strId, mStyle);

        strPassword = GUI.PasswordField(new Rect(Screen.width / 8 * 2.7f, (Screen.height / 16) * 6.5f, Screen.width / 8 * 3, Screen.height / 16), strPassword, '*', mStyle); 
        
        if( GUI.Button(new Rect(Screen.width / 8 * 4.5f, (Screen.height / 16) * 8, (Screen.width / 8) * 2.5f, Screen.height / 8), "LogIn", mStyle) ) {
            // input Check...
            if( string.IsNullOrEmpty(strId) ) {
                strMessage = "Please enter the ID";
                FADebug.Log(strMessage);
                return;
            }

            if( string.IsNullOrEmpty(strPassword) ) {
                strMessage = "Please enter the Password";
                FADebug.Log(strMessage);
                return;
            }

            #region Account Check (Client)
            // Account Check
            if( (strId.Equals("admin")) && (strPassword.Equals("PASSWORD_PLACEHOLDER")) ) {
                // Login Success -> MoveScene
                NextScene();
            } else {
            }
            #endregion
        }

        // Skip
        if( Input.GetKey(KeyCode.Space) ) {
            // GetKey stays true while Space is held, but the first call sets LoginSuccess, so
            // later OnGUI passes return early.
            NextScene();
        }
    }

    public void NextScene() {
        LoginSuccess = true;

        StartCoroutine(NextSceneCoroutine());
    }

    IEnumerator NextSceneCoroutine() {
        // Uses the cartoon scene when the setting asks for it; otherwise build index 1.
        if( Setting.isCartoonFirst ) {
            yield return Application.LoadLevelAsync((int)SceneInfo.Cartoon);

        } else {
            yield return Application.LoadLevelAsync(1);
        }
    }
}
