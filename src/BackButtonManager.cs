/*
 * Routes the device back key (Escape) to whichever popup most recently registered itself, and
 * otherwise to a default action for the current scene. Popups push a BackState (target object plus
 * method name) with AddStack and remove it with RemoveFinalStack. Click_BtnBack calls the top
 * entry through SendMessage and then pops it. Entries whose object is gone or whose method name is
 * empty are purged before every push, pop and dispatch. A level load empties the stack and lifts
 * Block, and presses closer than half a second apart are ignored.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BackButtonManager : MonoBehaviour {
    private static BackButtonManager _instance;
    public static BackButtonManager Instance { get {
        // Looks up the scene instance on first access and caches it. It returns null when none
        // exists, so every caller checks for null.
        if( _instance == null ) _instance = GameObject.FindObjectOfType( typeof( BackButtonManager ) ) as BackButtonManager;

        return _instance;
    } }

    /// <summary>
    /// While true, Click_BtnBack does nothing. It is reset to false on every level load.
    /// </summary>
    [HideInInspector]
    public bool Block;

    /// <summary>
    /// Used as a stack: the last element is the top, the one the back key acts on.
    /// </summary>
    private List<BackState> State = new List<BackState>();

    /// <summary>
    /// Popups from the previous scene no longer exist, so their entries are dropped and any
    /// leftover block is lifted.
    /// </summary>
    void OnLevelWasLoaded(int Level) {
        State.Clear();

        SetBlockState(false);
    }

    /// <summary>
    /// Starts at DateTime's default value, so the first press always passes the half-second
    /// debounce.
    /// </summary>
    DateTime LastTimeClickBtnBack;

    // Stack 쌓기
    public void AddStack( BackState state ) {
        // Purging first keeps dead entries from sitting under the new one. Duplicates are not
        // checked, so pushing the same target twice needs two pops.
        CheckWrongStack();

        State.Add(state);
    }

    // 쌓인 Stack 삭제..
    public void RemoveFinalStack( GameObject TmpGO ) {
        // Removes the top entry only when the caller owns it. A mismatched object leaves the stack
        // unchanged, so a popup closing out of order cannot pop another popup's entry.
        CheckWrongStack();

        if( State.Count > 0 ) {
            int index = State.Count - 1;

            if( TmpGO == State[ index ].targetObject ) {
                State.RemoveAt( index );
            }
        }
    }

    /// <summary>
    /// Removes every entry that is null, whose target is null (destroyed Unity objects also compare
    /// equal to null), or whose method name is null or empty. After each removal it restarts the
    /// scan from index 0, because RemoveAt shifts later indices. It stops when a full pass removes
    /// nothing.
    /// </summary>
    void CheckWrongStack() {
        while( true ) {
            bool End = true;
            for( int i = 0; i < State.Count; i++ ) {
                bool Error = false;

                if( State[ i ] == null ) Error = true;
                else {
                    if( State[ i ].targetObject == null || string.IsNullOrEmpty( State[ i ].Method ) ) Error = true;
                }

                if( Error ) {
                    End = false;
                    State.RemoveAt( i );
                    break;
                }
            }

            if( End ) {
                break;
            }
        }
    }
    
    void OnGUI() {
        // Escape is ignored entirely on the China server type, and while the main tutorial blocks
        // the back button.
        if( Input.GetKeyDown(KeyCode.Escape) && Mng_Server.Instance.serverType != Mng_Server.ServerType.China) {
            // BackButton 막기 튜토리얼 중..
            if (Mng_MainTutorial.Instance != null && Mng_MainTutorial.Instance.IsBackButtonBlock)
                return;

            Click_BtnBack();
        }
    }

    public void SetBlockState( bool TmpBlock ) {
        Block = TmpBlock;
    }

    // Push 한 Stack인지 유무 확인
    public bool IsMyStack(GameObject TmpGO, string FuncName) {
        bool bCheckStack = false;

        if( State.Count > 0 && State[State.Count - 1].targetObject == TmpGO && string.Equals(State[State.Count - 1].Method, FuncName) ) {
            bCheckStack = true;
        }

        return bCheckStack;
    }

    /// <summary>
    /// Also called from code (Credit calls it when its scroll ends), so the same block, scene and
    /// debounce guards apply to those calls.
    /// </summary>
    public void Click_BtnBack( ) {
        // 작업 중.......... 응용 프로그램을 종료 하지 않습니다. 잠시 기다려주시지요..
        if( UIManager.instance.blockInput || Block ) return;

        // Intro인 경우..
        if( Application.loadedLevel == (int)SceneInfo.Title ) return;

        // A difference from 0 to 0.5 s is rejected, and a rejected press does not update the
        // timestamp. Example: last accepted press at 10.0 s; a press at 10.3 s gives 0.3 and is
        // ignored, while one at 10.6 s is accepted and becomes the new reference. A negative
        // difference is let through.
        TimeSpan diff = DateTime.Now - LastTimeClickBtnBack;

        float TimeTerm = 0;
        TimeTerm = 0.5f;

        // 0.5초 보다 작을 경우..
        if (diff.TotalSeconds >= 0 && diff.TotalSeconds <= TimeTerm) return;
        
        LastTimeClickBtnBack = DateTime.Now;


        // Nothing at all happens unless the message box manager exists.
        if (Mng_MessageBox.instance != null) {
            // 대기중인 Popup 창이 남아있다.
            if (State.Count > 0) {
                // A registered popup always takes priority over the scene defaults below.
                CheckAndStart();
            } else {
                switch (Application.loadedLevel) {
                    case (int)SceneInfo.Lobby:
                        if (Mng_Main.Instance != null) {
                            // With the main camera active, the Android bridge is asked to show the
                            // quit dialog with localized texts. Otherwise the stage view returns
                            // to the main view.
                            if (Mng_Main.Instance.mainCamera.activeInHierarchy)
                            {
                                // 젤리 캐릭터 나오는 화면일 경우..
                                // Android Bridge Start
                                if( Manager_Android.instance != null )
                                {
                                    Manager_Android.instance.Click_BtnBackButton( Localization.instance.Get("UIExitMsgTitle"), Localization.instance.Get("UIExitMsg"),
                                                                                  Localization.instance.Get("Quit_Yes"), Localization.instance.Get("Quit_No"));
                                }
                                
                            } else {
                                // 스테이지..
                                if (Mng_BtnFunction.Instance != null) {
                                    Mng_BtnFunction.Instance.StageFromMain();
                                }
                            }
                        }
                        break;
                    case (int)SceneInfo.Stage:
                        // Back opens the pause popup only while the game is in the Play state.
                        if (GameManager.gameState == GameState.Play) {
                            FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

                            if( GameManager.instance != null )
                                GameManager.instance.CreatePopopPause();
                        }
                        break;
                    case (int)SceneInfo.Cartoon:
                        if (Mng_Cartoon.instance != null) {
                            Mng_Cartoon.instance.Skip();
                        }
                        break;
                    case (int)SceneInfo.HomeMap:
                        if (Mng_BtnFunction.Instance != null) {
                            Mng_BtnFunction.Instance.HomeFromStage();
                        }
                        break;
                }
            }
        }
    }

    
    /// <summary>
    /// Only YES quits; NO leaves the app running.
    /// </summary>
    private void OnDialogClose( AndroidDialogResult result ) {
        switch( result ) {
            case AndroidDialogResult.YES:
                // Yes / Ok / Retry
                QuitApplication();
                break;
            case AndroidDialogResult.NO:
                // No
                break;
        }
    }

    /// <summary>
    /// Runs the top entry only if its object is active in the hierarchy. For an inactive popup the
    /// entry stays and the press does nothing.
    /// </summary>
    void CheckAndStart( ) {
        CheckWrongStack();

        if( State.Count > 0 ) {
            int index = State.Count - 1;

            BackState state = State[ index ];

            if( state.targetObject != null && !string.IsNullOrEmpty( state.Method ) && state.targetObject.activeInHierarchy ) {
                try {
                    // Any exception from the handler is swallowed, so the entry is still popped
                    // afterwards.
                    state.targetObject.SendMessage( state.Method );
                } catch {
                    
                }

                // Assumes the target is still on top. If the handler already removed its own
                // entry, this call removes nothing unless the new top belongs to the same object.
                RemoveFinalStack( state.targetObject );
            }
        }
    }

    void QuitApplication( ) {
        // Disables every camera first so that nothing more is rendered before the process ends.
        Camera[] Cams = GameObject.FindObjectsOfType( typeof( Camera ) ) as Camera[];

        for( int i = 0; i < Cams.Length; i++ ) {
            if( Cams[ i ] != null ) {
                Cams[ i ].gameObject.SetActive( false );
            }
        }

        // Terminates the process at once, so later shutdown callbacks get no chance to run.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }
}

/// <summary>
/// Pairs the object that receives the back-key message with the method name SendMessage calls on
/// it. An entry missing either one is purged by CheckWrongStack.
/// </summary>
public class BackState {
    public GameObject targetObject;
    public string Method;
    public BackState( GameObject target, string method )  {
        targetObject = target;
        Method = method;
    }
}
