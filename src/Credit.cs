/*
 * Scrolls a credits panel upward at a speed tied to screen height. Once the bottom item passes 70%
 * of the screen height, it acts as a back-key press. Init registers Off with BackButtonManager, so
 * the back key and the end of the scroll both close the panel through the same stack entry. Off
 * removes the black screen, sets the fade alpha and destroys the panel.
 */
using UnityEngine;

public class Credit : MonoBehaviour {
    // The Object
    public GameObject CreditItem;

    public GameObject Go_BottomItem;

    public GameObject Btn_Back;
    
    float MoveSpeed;

    public void Init() {
        if( BackButtonManager.Instance != null ) {
            BackButtonManager.Instance.AddStack( new BackState( gameObject , "Off" ) );
        }

        CreditItem.transform.localScale = Vector3.one * ResolutionController.heightRevision;
        CreditItem.transform.localPosition = Vector3.zero;
        
        Btn_Back.transform.localScale = Vector3.one * ResolutionController.heightRevision;

        // Moves 14% of the screen height per second; at 1080 px that is about 151 px/s.
        MoveSpeed = Screen.height * 0.14f / 1f;

        // BlackScreen
        if( Mng_MessageBox.instance != null ) {
            Mng_MessageBox.instance.PopupStart_BlackScreenPosition( gameObject , 1f );
        }
    }

    void LateUpdate() {
        CreditItem.transform.position += Vector3.up * MoveSpeed * Time.deltaTime;

        if(Go_BottomItem.transform.position.y >= Screen.height * 0.7f ) {
            Click_BtnDie();
        }
    }
    
    /// <summary>
    /// Goes through the back-key manager, so its debounce and block checks apply. If a press is
    /// rejected, LateUpdate tries again on the next frame because the bottom item is still past the
    /// threshold.
    /// </summary>
    private void Click_BtnDie() {
        if( BackButtonManager.Instance != null ) {
            BackButtonManager.Instance.Click_BtnBack();
        }
    }


    // 팝업 끄기
    private void Off() {
        // BlackScreen
        if( Mng_MessageBox.instance != null ) {
            // Reached only by name, through SendMessage from the stack entry added in Init.
            Mng_MessageBox.instance.PopupEnd_BlackScreenPosition();
        }

        if( Mng_MessageBox.instance != null && Effect_Fade.Instance != null ) {
            Effect_Fade.Instance.JustAlphaControl( 0.8f );
        }

        Destroy( gameObject );
    }
}
