/*
 * Drives a tutorial finger pointer built on a SkeletonAnimation and two UIButtons. A huge
 * transparent blocking button covers the screen, while the finger button calls Click by method
 * name. FingerAnimation sets the input event, playback speed and click method for each known
 * animation name, then restarts that animation on track 0. Click clears the tracks and sets
 * NextFlag on Mng_CreateTutorialItem.
 */
using UnityEngine;

public class TutoItem_Finger : MonoBehaviour {

 public UIButton Btn_Click;  // 손가락
 public UIButton Btn_Block;  // 막기용

 void Awake()
 {
  // Twenty times the screen size makes the invisible blocker span far beyond the visible area.
  Btn_Block.width = Screen.width * 20 ;
  Btn_Block.height = Screen.height * 20 ;
  Btn_Block.Color = new Color(0,0,0,0);
  Btn_Click.scriptWithMethodToInvoke = this;
 }



 public void FingerAnimation(string animName, bool loop)
 {      
  SkeletonAnimation Spine_Anim = GetComponent<SkeletonAnimation>();
  switch( animName )
  {
   // Animations 01 and 02 fire Click on TAP, while 03 fires it on RELEASE_OFF.
   case "index_animation_01":
   case "index_animation_02":
   {
    Btn_Click.methodToInvoke = "Click";
    Spine_Anim.timeScale = 1.0f ;
    Btn_Click.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP ;
    break;
   }
   case "index_animation_03":
   {
    Btn_Click.methodToInvoke = "Click";
    Spine_Anim.timeScale = 1.0f ;
    Btn_Click.whenToInvoke = POINTER_INFO.INPUT_EVENT.RELEASE_OFF ;
    break;
   }
   case "ta bom":
   {
    // With an empty method name, this animation plays at half speed and the finger button has no
    // method to call.
    Btn_Click.methodToInvoke = string.Empty;
    Spine_Anim.timeScale = 0.5f ;
    break;
   }
  }

  if( Spine_Anim != null )
  {
   Spine_Anim.state.ClearTracks();
   Spine_Anim.state.SetAnimation( 0 , animName , loop );
  }
 }

 public void HideFinger(bool state)
 {
  // Hiding clears the click method and sets skeleton alpha to 0, and showing restores both.
  if (state == true) Btn_Click.methodToInvoke = string.Empty;
  else Btn_Click.methodToInvoke = "Click";
  SkeletonAnimation Spine_Anim = GetComponent<SkeletonAnimation>();
  if (state == true) Spine_Anim.skeleton.A = 0.0f;
  else Spine_Anim.skeleton.A = 1.0f;
 }


 // methodToInvoke 에서 호출함
 void Click()
 {
  SkeletonAnimation Spine_Anim = GetComponent<SkeletonAnimation>();
  Spine_Anim.state.ClearTracks();
  
  if (Mng_CreateTutorialItem.Instance != null)
  {
   Mng_CreateTutorialItem.Instance.NextFlag = true;
  }
 }
}
