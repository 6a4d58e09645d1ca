/*
 * Builds and manages a sound wave effect under GO_SoundWave: a default wave and a ring particle
 * object chosen by satiType and satiLevel, plus pet particles for the selected pets. Create
 * destroys the previous set first, parents each new object, scales particle size and speed by the
 * screen height factor, and moves everything to layer 31. While a default wave exists, FixedUpdate
 * spins Tf_Center. SetCheck toggles a set effect, and PlayParticleEffect spawns a one-off upgrade
 * burst.
 */
using UnityEngine;

public class UI_SonicEffect : MonoBehaviour {

 public GameObject Go_WaveBack;
 public GameObject Go_SetEffect;
 public Transform  Tf_Center;
 public GameObject GO_SoundWave;

 private GameObject Pf_SoundWaveDefault;
 private GameObject Pf_SoundWaveRing;
 private GameObject Pf_ParticlePet0;
 private GameObject Pf_ParticlePet1;

 public void SetCheck()
 {
  if (Go_SetEffect != null)
  {
   Go_SetEffect.SetActive(false);
   // The set effect is switched off first and shown again only when GameData.CheckSet returns a
   // positive value.
   if (GameData.CheckSet() > 0)
   {
    Go_SetEffect.SetActive(true);
   }
  }
 }
 
 public void SetOff_SetCheck()
 {
  if (Go_SetEffect != null)
  {
   Go_SetEffect.SetActive(false);
  }
 }

 public void Create( int satiType, int satiLevel, bool IsNotPet )
 {
  // Levels above 29 are clamped before lookup, e.g. 35 becomes 29, while negative levels pass
  // through unchanged.
  if (satiLevel > 29)
  {
   satiLevel = 29;
  }
  
  // Destroying the tracked objects first keeps earlier waves from stacking under GO_SoundWave on
  // repeated calls.
  DestroiedSonic( );
  
  Pf_SoundWaveDefault = Mng_Controller.GetSoundWaveParticleDefault( satiType, satiLevel, 1.0f );
  Pf_SoundWaveRing = Mng_Controller.GetSoundWaveParticleRing( satiLevel );

  // Particle start size and speed are multiplied by this factor; e.g. heightRevision 2 gives 0.5,
  // turning a start size of 10 into 5.
  float Ratio = 0.25f * ResolutionController.heightRevision;

  if( Pf_SoundWaveDefault != null ){
   Pf_SoundWaveDefault.transform.parent = GO_SoundWave.transform;
   Pf_SoundWaveDefault.transform.localPosition = Vector3.zero;
   Pf_SoundWaveDefault.transform.localScale = Vector3.one;

   ParticleSystem[] temp_tfr = Pf_SoundWaveDefault.GetComponentsInChildren<ParticleSystem>(true);
   foreach( ParticleSystem temp in temp_tfr )
   {
    temp.startSize *= Ratio;
    temp.startSpeed *= Ratio;
   }   
   
   Pf_SoundWaveDefault.SetActive( true );
  }
  if( Pf_SoundWaveRing != null ){
   Pf_SoundWaveRing.transform.parent = GO_SoundWave.transform;
   Pf_SoundWaveRing.transform.localPosition = Vector3.zero;
   Pf_SoundWaveRing.transform.localScale = Vector3.one;
   
   ParticleSystem[] temp_tfr = Pf_SoundWaveRing.GetComponentsInChildren<ParticleSystem>(true);
   foreach( ParticleSystem temp in temp_tfr )
   {
    temp.startSize *= Ratio;
    temp.startSpeed *= Ratio;
   }   
   
   Pf_SoundWaveRing.SetActive( true );
  }


  // Pet particles are added only when IsNotPet is false, and a selected pet index below zero
  // leaves that side null.
  if( false == IsNotPet )
  {
   Pet Temp_PetLeft  = null;
   Pet Temp_PetRight = null;
   int PetLeftIdx    = GameData.GetSelectedPetIndex( 0 );
   int PetRightIdx   = GameData.GetSelectedPetIndex( 1 );
   
   if( 0 <= PetLeftIdx ){
    Temp_PetLeft = GameData.pets[ PetLeftIdx ];
   }
   if( 0 <= PetRightIdx ){
    Temp_PetRight = GameData.pets[ PetRightIdx ];
   }
   
   // Pet particles use twice the base factor, on top of their 0.4 transform scale.
   Ratio = 0.5f * ResolutionController.heightRevision;

   System.Collections.Generic.List< PetPlayAbilities > tempAbilities = GameData.GetPetsPlayAbilities( Temp_PetLeft, Temp_PetRight );

   for( int i = 0 ; i < tempAbilities.Count ; ++ i )
   {
    PetPlayAbilities temp_PetPlayAbility = tempAbilities[ i ];
    GameObject temp_GameObject = SoundWaveController.GetPetParticle(temp_PetPlayAbility);

    if( null != temp_GameObject )
    {
     temp_GameObject.transform.parent = GO_SoundWave.transform;
     temp_GameObject.transform.localPosition = Vector3.zero;
     temp_GameObject.transform.localScale = 0.4f * Vector3.one;
    
     ParticleSystem[] temp_tfr = temp_GameObject.GetComponentsInChildren<ParticleSystem>(true);
     foreach( ParticleSystem temp in temp_tfr )
     {
      temp.startSize *= Ratio;
      temp.startSpeed *= Ratio;
     }    
    }
    // Only the first two abilities are stored in fields for the layer change below and for
    // DestroiedSonic.
    switch( i )
    {
     case 0: Pf_ParticlePet0 = temp_GameObject; break;
     case 1: Pf_ParticlePet1 = temp_GameObject; break;
    }
   }
  }
  
  // UI Layer 수정 
  if( null != Pf_SoundWaveDefault )
   Layer31_UIDefault( Pf_SoundWaveDefault );
   
  if( null != Pf_SoundWaveRing )
   Layer31_UIDefault( Pf_SoundWaveRing );
   
  if( null != Pf_ParticlePet0 )
   Layer31_UIDefault( Pf_ParticlePet0 );
   
  if( null != Pf_ParticlePet1 )
   Layer31_UIDefault( Pf_ParticlePet1 );
 }
 
 private void Layer31_UIDefault( GameObject obj )
 {
  // Passing true includes inactive children, so every descendant, active or not, moves to layer
  // 31.
  Transform[] tfr = obj.GetComponentsInChildren<Transform>(true);
  for( int i = 0 ; i < tfr.Length ; ++ i )
   (tfr[ i ].gameObject).layer = 31;
 }
 
 void FixedUpdate(){
  if (Pf_SoundWaveDefault != null){
   // Rotates about the back axis at 200 degrees per second, e.g. 4 degrees for a 0.02 s step.
   Tf_Center.Rotate( Vector3.back * 200.0f * Time.deltaTime );
  }
 }

 public void DestroiedSonic()
 {
  if( null != Pf_SoundWaveDefault ){
   Destroy( Pf_SoundWaveDefault );
  }
  if( null != Pf_SoundWaveRing ){
   Destroy( Pf_SoundWaveRing );
  }
  if( null != Pf_ParticlePet0 ){
   Destroy( Pf_ParticlePet0 );
  }
  if( null != Pf_ParticlePet1 ){
   Destroy( Pf_ParticlePet1 );
  }
 }
 
 public void PlayParticleEffect(){
  Vector3 Pos = Go_WaveBack.transform.position;
  Pos.z -= 25.0f;
  // The as cast yields null if the clone is not a DestroyEffect, and the null checks below then
  // skip scaling and Init.
  DestroyEffect clone = DestroyEffect.Instantiate( Resources.Load( "Prefabs/MessageBox/Object/SonicUpgradeEffect", typeof(DestroyEffect) ) , Pos, Quaternion.identity ) as DestroyEffect;

  // Uses the full heightRevision, unlike the 0.25 and 0.5 multiples used in Create.
  float Ratio = ResolutionController.heightRevision;
  
  if( clone != null ){
   clone.transform.localScale = Vector3.one;
   ParticleSystem[] temp_tfr = clone.GetComponentsInChildren<ParticleSystem>(true);
   foreach( ParticleSystem temp in temp_tfr )
   {
    temp.startSize *= Ratio;
    temp.startSpeed *= Ratio;
   }  
  }
  
  if( null != clone ){
   clone.Init();
  }
 }
}
