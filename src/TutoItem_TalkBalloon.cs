/*
 * Shows a tutorial speech balloon with a title and portrait chosen by index, a message text and a
 * blinking end arrow. Init runs before each message to reset the skip gate and NextFlag and to
 * point the child UIButton at Skip. PlayMessage sets the text, starts the arrow blinking and opens
 * the gate after 0.6 seconds. After that, a tap on the blocker calls End, which sets NextFlag on
 * Mng_CreateTutorialItem.
 */
using UnityEngine;

public class TutoItem_TalkBalloon : MonoBehaviour 
{
 public SpriteText Fnt_Title;
 public SpriteText Fnt_Note;
 public GameObject Ps_EndArrow;
 public PackedSprite Ps_Character;

 private bool IsSkip;

 void Awake()
 {
  UIButton Btn_Block  = GetComponentInChildren<UIButton>();
  Btn_Block.width = Screen.width * 20 ;
  Btn_Block.height = Screen.height * 20 ;
  Btn_Block.scriptWithMethodToInvoke = this;
 }

 void CheckScene()
 {
  UIButton Btn_Block  = GetComponentInChildren<UIButton>();
  // Level index 3 gets a fully transparent blocker, and every other level dims the screen with 30%
  // black.
  if (Application.loadedLevel != 3) Btn_Block.Color = new Color(0,0,0,0.3f);
  else Btn_Block.Color = new Color(0,0,0,0);
 }

 void Start()
 {
  Ps_EndArrow.SetActive( false );
 }

 public void Init()
 {
  CheckScene();
  IsSkip = false;
  Mng_CreateTutorialItem.Instance.NextFlag = false;
  // Skip mothod 연결
  UIButton Btn_Block = GetComponentInChildren<UIButton>();
  Btn_Block.methodToInvoke = "Skip";
  // StopCoroutine by name only stops coroutines started by name, which matches the string start in
  // PlayMessageCoroutine.
  StopCoroutine( "TwinkleEndArrow" );
  Ps_EndArrow.SetActive(false);
 }
 
 public void AnimationAndName(int state)
 {
  switch( state )
  {
   case 0:
   case 1:
   // Indices 0 to 2 share one title, and the same index also picks the portrait animation; an
   // index outside 0 to 10 leaves the title unchanged.
   case 2: Fnt_Title.Text = Localization.instance.Get( "UIDrK" );             break;
   case 3: Fnt_Title.Text = Localization.instance.Get( "UICaptain" );          break;
   case 4: Fnt_Title.Text = Localization.instance.Get( "UIStaff" );            break;
   case 5: Fnt_Title.Text = Localization.instance.Get( "UISpaceMan" );         break;
   case 6: Fnt_Title.Text = Localization.instance.Get( "UIApplianBoss" );      break;
   case 7: Fnt_Title.Text = Localization.instance.Get( "UIMandarianBoss" );    break;
   case 8: Fnt_Title.Text = Localization.instance.Get( "UIPineapplianBoss" );  break;
   case 9: Fnt_Title.Text = Localization.instance.Get( "UIStrawberrianBoss" ); break;
   case 10: Fnt_Title.Text = Localization.instance.Get( "UIWatermelonianBoss" ); break;
  }
  
  Ps_Character.PlayAnim( state );
 }
 
 public void PlayMessage( string message )
 {
  StartCoroutine( PlayMessageCoroutine( message ) );
 }
 
 System.Collections.IEnumerator PlayMessageCoroutine( string message )
 {
  Fnt_Note.Text = message;
  StopCoroutine( "TwinkleEndArrow" );
  StartCoroutine( "TwinkleEndArrow" );
  yield return new WaitForSeconds( 0.6f );
  // Until this point Skip returns early, so taps in the first 0.6 seconds after a message do not
  // end it.
  IsSkip = true;
 }
 
 void Skip()
 {
  if( false == IsSkip ) return;

  End();
 }
 
 System.Collections.IEnumerator TwinkleEndArrow()
 {
  if( false == Ps_EndArrow.activeInHierarchy )
   Ps_EndArrow.SetActive( true );
  // Blinks with a one-second period until it is stopped by name in Init or restarted by the next
  // message.
  while( true )
  {
   yield return new WaitForSeconds( 0.5f );
   Ps_EndArrow.SetActive( false );
   yield return new WaitForSeconds( 0.5f );
   Ps_EndArrow.SetActive( true );
  }
 }
 
 void End()
 {
  FADebug.Log( "Show next dialog." );
  IsSkip = false;

  // 다음 진행 가능 다이얼로그
  Mng_CreateTutorialItem.Instance.NextFlag = true;

 }
}
