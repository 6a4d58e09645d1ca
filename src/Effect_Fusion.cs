/*
 * Plays a timed reveal of a MiniSATI after fusion, then waits for a tap to close. Awake hides
 * everything, blocks the back button and turns the child UIButton into a transparent full-screen
 * sheet. That sheet serves as a black fade overlay and as the tap target. Init must run after
 * Awake: it sets the name and starts AnimationStart, which chains into ObjectColorEffecting and
 * then EndAction. EndAction binds the sheet to Die. Time.timeScale is shared state: Update raises
 * it to 2 once SkipFlag is set, and EndAction and Die put it back to 1.
 */
using UnityEngine;
using System.Collections;

public class Effect_Fusion : MonoBehaviour {
	public GameObject Go_BackLight;
	public GameObject Spine_MiniSATI;
	public GameObject Ps_Back;
	public GameObject Go_ShareBtn;
	public GameObject Go_ShareObj;
	public GameObject Go_ShareReward;
	public GameObject Go_NewIcon;
	public SkeletonAnimation anim;
	public PackedSprite PS_WhiteBling;
	public PackedSprite Ps_MainLight;	
	public SpriteText Fnt_Note;
	public SpriteText Fnt_Name;
	public SpriteText Fnt_TapToContinue;

	/// <summary>
	/// Its Color alpha is what StartFadeIn and StartFadeOut animate, and its methodToInvoke decides
	/// what a tap does.
	/// </summary>
	private UIButton ActionBtn;
	/// <summary>
	/// Set from Init as the inverse of IsHave; NewEffect returns early unless it is true.
	/// </summary>
	private bool IsNewPet;
	/// <summary>
	/// One-shot request that Update consumes on the next frame.
	/// </summary>
	private bool SkipFlag;

	void Awake(){
		// The back button stays blocked until Die unblocks it.
		if(BackButtonManager.Instance != null) BackButtonManager.Instance.SetBlockState(true);

		anim.gameObject.SetActive(false);
		PS_WhiteBling.gameObject.SetActive(false);

		Go_BackLight.SetActive(false);
		Ps_Back.SetActive(false);
		Fnt_Note.Text = string.Empty;		
		
		ActionBtn = GetComponentInChildren<UIButton>();
		// Five times the screen size so the sheet still covers the view after the transform is
		// scaled on the next lines.
		ActionBtn.width = Screen.width*5;
		ActionBtn.height = Screen.height*5;
		ActionBtn.Color = new Color(0, 0, 0, 0);

		transform.localScale = new Vector3(ResolutionController.widthRevision, ResolutionController.heightRevision, 1);
		// Assigning transform.parent keeps world scale, so detaching, scaling and reattaching
		// gives a world scale of widthRevision*1.3 on both axes, unaffected by this object's
		// non-uniform scale.
		Transform Tmp_Tran = Spine_MiniSATI.transform.parent;
		Spine_MiniSATI.transform.parent = null;
		Spine_MiniSATI.transform.localScale = new Vector3(ResolutionController.widthRevision*1.3f, ResolutionController.widthRevision*1.3f, 1);
		Spine_MiniSATI.transform.parent = Tmp_Tran;

		Go_NewIcon.transform.parent = null;
		Go_NewIcon.transform.localScale = Vector3.one * ResolutionController.widthRevision;
		Go_NewIcon.transform.parent = Tmp_Tran;
	}

	public void Init(int mNumber, bool IsHave){
		// An already-owned MiniSATI skips the "new" icon and congratulation effects.
		IsNewPet = !IsHave;

		Mng_CharacterSetting.Instance.View_MiniSATIForType(mNumber, Spine_MiniSATI);
		Vector3 LocalScale = transform.localScale;
		
		Spine_MiniSATI.SetActive(false);
		Go_ShareBtn.SetActive(false);
		// The share reward badge is shown only while GameData reports it can still be claimed.
		Go_ShareReward.SetActive(GameData.IsValidGetShareReward());
		Go_ShareObj.SetActive(false);
		Go_NewIcon.SetActive(false);
		Fnt_TapToContinue.Text = string.Empty;
		Ps_MainLight.gameObject.SetActive(false);
		
		NameSetting(mNumber);
		Go_BackLight.SetActive(false);

		// Music is ducked to 0.15 for the sequence; Die restores it to 1.
		if(Mng_Sound.Instance!=null) Mng_Sound.Instance.BGMVolumeControl(0.15f);
		if(EveryPlayManager.Instance != null) EveryPlayManager.Instance.StartRecording();

		StartCoroutine(AnimationStart(mNumber));
	}
	
	void Update () {
		if (SkipFlag) {
			// Clearing the flag makes the speed-up run once; at timeScale 2 every WaitForSeconds
			// and deltaTime step in the sequence finishes in half the real time.
			SkipFlag = !SkipFlag;
			Time.timeScale = 2;
			AudioSpeed(2);
		}
	}
	
	void SkipCheck() {
		SkipFlag = true;
		// Clearing the callback makes further taps do nothing until EndAction moves the sheet back
		// to z -1 and binds Die.
		ActionBtn.transform.localPosition = new Vector3(0, 0, 1);
		ActionBtn.scriptWithMethodToInvoke = null;
		ActionBtn.methodToInvoke = string.Empty;
	}
	
	void StartMainLightOpacity(float time){
		StartCoroutine(MainLightOpacityCoroutine(time));
	}
	
	IEnumerator MainLightOpacityCoroutine(float time){
		// This is a rate, not a delay: with time 0.8 it is 1.25, so alpha drops 0.75 per second.
		// Going from 1 to below 0.6 takes about 0.53 s, and climbing back to 1 takes about 0.32 s.
		float delay = 1/time;
		while(true){
			Color minusColor = new Color(0, 0, 0, 0.6f);
			while(true){
				float alpha = Ps_MainLight.Color.a;
				
				if(alpha < minusColor.a)
					break;
				
				// The subtracted colour has zero RGB, so only alpha falls. After
				// WaitForFixedUpdate, Time.deltaTime reports the fixed step.
				Ps_MainLight.Color -= minusColor*Time.deltaTime*delay;
				yield return new WaitForFixedUpdate();
			}
			// Snaps to exactly 0.6, because the loop overshoots below it.
			Ps_MainLight.Color = new Color(1, 1, 1, 0.6f);
			yield return new WaitForEndOfFrame();
			
			Color plusColor = Color.white;
			while(true){
				float alpha = Ps_MainLight.Color.a;
				
				if(alpha >= plusColor.a)
					break;
				
				// Adding white also pushes RGB above 1; the assignment after the loop snaps all
				// channels back to white.
				Ps_MainLight.Color += plusColor*Time.deltaTime*delay;
				yield return new WaitForFixedUpdate();
			}
			Ps_MainLight.Color = plusColor;
			
			// Holds full brightness for twice the cycle time, then repeats until the object is
			// destroyed.
			yield return new WaitForSeconds(time*2);
		}
	}
	
	void NameSetting(int number){
		Color TmpColor = GetGradeForColor(number);
		Fnt_Name.Color = TmpColor;
		
		// The trailing "!" is part of the stored text; PictureShare splits on it to recover the
		// bare name.
		string str = string.Format("{0}!", GameData.SetMiniSATIName(number));	
		Fnt_Name.Text = str;
		
		Fnt_Name.gameObject.SetActive(false);
	}
	
	Color GetGradeForColor(int number){
		// Classes 0 to 3 map to tints; any other value leaves the name white.
		int type = GameData.GetClassForType(number);
		Color TmpColor = Color.white;
		
		switch(type){
		case 0:
			TmpColor = new Color(0.8705f, 237f/255f, 241f/255f);
			break;
		case 1:
		    TmpColor = new Color(165f/255f, 206f/255f, 253f/255f);
			break;
		case 2:
		   TmpColor = new Color(0.9923f, 243f/255f, 131f/255f);
			break;
		case 3:
		    TmpColor = new Color(237f/255f, 203f/255f, 128f/255f);
			break;
		}
		
		return TmpColor;
	}
	
	void NewEffect(){
		if (!IsNewPet)
			return;

		Debug.Log("New Effect!");
		
		Go_NewIcon.SetActive(true);
		Color TmpColor = Fnt_Name.Color;
		PackedSprite TmpPss = Go_NewIcon.GetComponentInChildren<PackedSprite>();
		// The new icon takes the same grade tint as the name.
		TmpPss.Color = TmpColor;
		
		iTween.PunchScale(Go_NewIcon, iTween.Hash("amount", new Vector3(0.5f, 0.8f, 0), "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
		iTween.MoveBy(Go_NewIcon, iTween.Hash("y", 10, "easeType", iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.pingPong, "time", 0.5f));
		
		// Spawned half a screen height up, at z -137.
		Instantiate(Resources.Load("Prefabs/40_Play/UI/Congratulate", typeof(GameObject)), new Vector3(0, Screen.height*0.5f, -137), Quaternion.identity);
	}

	IEnumerator AnimationStart(int mType){
		// The black overlay fades in over 2 s; the Spine animation starts at 1.3 s, while the
		// overlay is still becoming opaque.
		StartFadeIn(2f);
		
		yield return new WaitForSeconds(1.3f);

		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Fusion_Minisati");
		
		anim.gameObject.SetActive(true);		
		// The animation runs at quarter speed, speeds up to 0.45 after 1 s, and slows to 0.15 once
		// the flash starts.
		anim.state.TimeScale = 0.25f;
		anim.state.SetAnimation(0, "animation", false);
		
		yield return new WaitForSeconds(1.0f);
		
		anim.state.TimeScale = 0.45f;
				
		yield return new WaitForSeconds(1.0f);

		GrowUpEffect();

		yield return new WaitForSeconds(0.3f);

		anim.transform.localPosition = new Vector3(0, 0, -3);
		anim.state.TimeScale = 0.15f;
		
		Ps_Back.SetActive(true);
		
		// FadeOutCoroutine waits 0.3 s before lowering alpha, so the overlay clears from about 0.3
		// s to 1.3 s after this call.
		StartFadeOut(1f);
		
		// Started rather than yielded, so this coroutine ends here while the reveal continues.
		StartCoroutine(ObjectColorEffecting(mType));
	}
	
	IEnumerator ObjectColorEffecting(int mType){
		string note = Localization.instance.Get("GetMiniSATI");
		
		yield return new WaitForSeconds(0.6f);
		
		Ps_MainLight.gameObject.SetActive(true);
		StartMainLightOpacity(0.8f);
		
		FrequencyFunction.OneShotAudio("Sounds/UI/Main/PickupComplete");
		
		Go_BackLight.SetActive(true);
		Spine_MiniSATI.SetActive(true);
		
		anim.transform.localPosition = new Vector3(0, -100, -3);

		Fnt_Note.Text = Localization.instance.Get("GetMiniSATI");
		Fnt_Name.gameObject.SetActive(true);
			
		yield return new WaitForSeconds(0.2f);
		// NewEffect runs 0.8 s into this coroutine, and EndAction about 1.3 s later.
		NewEffect();
		
		yield return new WaitForSeconds(1.3f);
		
		EndAction();
		
		// The recording keeps running for 3 s after the tap prompt appears.
		yield return new WaitForSeconds(3f);
		if(EveryPlayManager.Instance != null) EveryPlayManager.Instance.StopRecording();
	}
	
	void EndAction(){
		Time.timeScale = 1;
		Setting.AudioSpeedUpFlag = false;
		
		Go_ShareBtn.SetActive(true);
		// Without EveryPlay recording, the share button falls back to the screenshot share.
		if(!Setting.IsRecordingToEveryPlay){
			UIButton ShareBtn = Go_ShareBtn.GetComponent<UIButton>();
			if(ShareBtn != null)
				ShareBtn.methodToInvoke = "PictureShare";
		}

		ActionBtn.transform.localPosition = new Vector3(0, 0, -1);
		ActionBtn.scriptWithMethodToInvoke = this;
		ActionBtn.methodToInvoke = "Die";
		
		StartCoroutine(TwinkleText(Localization.instance.Get("taptocontinue"), Fnt_TapToContinue));
	}
	
	void OpenShare(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// Each call toggles the share panel between shown and hidden.
		bool Flag = Go_ShareObj.activeInHierarchy;
		
		Go_ShareObj.SetActive(!Flag);
	}
	
	void EveryPlayShare(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		if(EveryPlayManager.Instance != null){
			EveryPlayManager.Instance.StopRecording();
			EveryPlayManager.Instance.ShowSharingModal();
		}
		
		// The reward is requested whether or not EveryPlayManager exists.
		GameData.GetShareReward(Go_ShareReward);
	}
	
	void PictureShare(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");		
		int width = Screen.width;
		int height = Screen.height;
		
		GameObject obj = new GameObject();
		Camera TmpCam = obj.AddComponent<Camera>();
		obj.transform.position = new Vector3(0, 0, -180);
		// The temporary camera renders only the UIDefault layer. An orthographic size of half the
		// screen height maps one world unit to one pixel.
		TmpCam.cullingMask = 1 << LayerMask.NameToLayer("UIDefault");
		TmpCam.orthographic = true;
		TmpCam.orthographicSize = Screen.height*0.5f;
		
		RenderTexture RT = new RenderTexture(width, height, 24);
		TmpCam.targetTexture = RT;
		Texture2D _tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		TmpCam.Render();
		
		// ReadPixels reads from the active RenderTexture, so it is set only around the copy and
		// then cleared before the texture is destroyed.
		RenderTexture.active = RT;
		_tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		RenderTexture.active = null;
		
		Destroy(RT);
		Destroy(obj);

		// Takes the text before the first "!" that NameSetting appended.
		string NameString = Fnt_Name.text.Split(new char[]{'!'})[0];
		string TmpStr = string.Format(Localization.instance.Get("ShareMentPetGacha_Fusion"), NameString);

		string strMessage = Mng_Text.CombineString(new string[2] {TmpStr, PluginIDManager.Instance.GetAppStoreLink()});

		if(Manager_Android.instance != null)
			Manager_Android.instance.ShareImage(string.Empty, strMessage, _tex);
		
		
		GameData.GetShareReward(Go_ShareReward);

		if(Mng_DailyMission.Instance != null)
			Mng_DailyMission.Instance.AddValue(MissionKind.B_5_ShareGacha, 1);
	}
	
	IEnumerator TwinkleText(string Message, SpriteText font){		
		font.Text = Message;
		
		while(true){	
			// The check allows 36 fixed steps per phase, about 0.72 s at a 0.02 s fixed step. The
			// text alternates between hidden and visible forever.
			int breakPoint = 35;
			int checkPoint = 0;
			while(true){
				if(breakPoint < checkPoint)
					break;
				checkPoint++;
				yield return new WaitForFixedUpdate();
			}
			
			font.Color = new Color(1, 1, 1, 0);	
			
			checkPoint = 0;			
			while(true){
				if(breakPoint < checkPoint)
					break;
				checkPoint++;
				yield return new WaitForFixedUpdate();
			}
			
			font.Color = new Color(1, 1, 1, 1);
		}
	}

	void GrowUpEffect(){
		PS_WhiteBling.gameObject.SetActive(true);
		
		StartCoroutine(BlingWhiteEffectInCoroutine(1, 16));
	}

	IEnumerator BlingWhiteEffectInCoroutine(int Direction, float Speed){
		// sizeProportion scales Speed and MaxSize alike, so it cancels out of the timing. Growth
		// from 0 to 25 at 16 per second takes about 1.56 s.
		Speed *= ResolutionController.sizeProportion;
		float MaxSize = 25 * ResolutionController.sizeProportion;
		
		PS_WhiteBling.transform.localScale = Vector3.zero;
		Color TmpColor = PS_WhiteBling.Color;
		TmpColor.a = 0f;
		// This equals 2*Speed/MaxSize, 1.28 per second here, so alpha reaches 1 about halfway
		// through the growth and returns toward 0 by the end.
		float ColorSpeed = 1/(MaxSize/Speed)*2;
		
		float TmpSize;
		// A positive Direction grows from zero; any other value shrinks from MaxSize with a
		// negated speed.
		if(Direction > 0){
			TmpSize = 0f;
		}else{
			TmpSize = MaxSize;
			Speed *= -1f;		
		}
		
		PS_WhiteBling.gameObject.SetActive(true);		
		while(true){
			TmpSize += Time.deltaTime * Speed;
			if(Speed > 0){
				if(TmpSize < MaxSize){
					PS_WhiteBling.transform.localScale = Vector3.one * TmpSize;
				}else{
	                break;				
				}
			}
			else if(TmpSize > 0f){				
				PS_WhiteBling.transform.localScale = Vector3.one * TmpSize;
			}
			else{
				break;
			}
			
			TmpColor.a += Time.deltaTime * ColorSpeed;
			PS_WhiteBling.Color = TmpColor;
			
			if(ColorSpeed > 0){
				if(TmpColor.a >= 1){
					ColorSpeed *= -1;
					// The pause also halts growth, because the whole coroutine is suspended.
					yield return new WaitForSeconds(0.1f);
				}
			}else if(TmpColor.a <= 0){
				ColorSpeed *= -1;
			}
				
			yield return new WaitForFixedUpdate();
		}
		
		PS_WhiteBling.gameObject.SetActive(false);
	}
	
	public void StartFadeIn(float time){
		StartCoroutine(FadeInCoroutine(time));
	}
	
	IEnumerator FadeInCoroutine(float fadeTime){
		// Fades linearly from the current alpha to 1. If alpha already starts at 1 or more, it
		// only snaps to 1.
		float alphaInitial = this.ActionBtn.Color.a;
		ActionBtn.Color = new Color(0, 0, 0, alphaInitial);
		
		float time = 0;
		while(time <= fadeTime){
			if(alphaInitial >= 1){
				break;
			}
			time += Time.deltaTime;
			
			float timePercent = time/fadeTime;
			Color TmpColor = ActionBtn.Color;
			TmpColor.a = alphaInitial + (1 - alphaInitial)*timePercent;
			ActionBtn.Color = TmpColor;
			
			yield return new WaitForSeconds(0.01f);
		}
		
		Color FinishColor = ActionBtn.Color;
		FinishColor.a = 1;
		ActionBtn.Color = FinishColor;
	}
	
	public void StartFadeOut(float time){
		StartCoroutine(FadeOutCoroutine(time));
	}
	
	IEnumerator FadeOutCoroutine(float fadeTime){		
		// Forces an opaque black overlay first, so the fade always starts from full black whatever
		// its alpha was.
		ActionBtn.Color = new Color(0, 0, 0, 1);
		float alphaInitial = ActionBtn.Color.a;
		
		float time = 0;
		
		yield return new WaitForSeconds(0.3f);
		while(time <= fadeTime){
			if(alphaInitial <= 0){
				break;
			}
			time += Time.deltaTime;
			
			float timePercent = time/fadeTime;
			Color TmpColor = ActionBtn.Color;
			TmpColor.a = alphaInitial-alphaInitial*timePercent;
			ActionBtn.Color = TmpColor;
			
			yield return new WaitForSeconds(0.01f);
		}
		
		Color FinishColor = ActionBtn.Color;
		FinishColor.a = 0;
		ActionBtn.Color = FinishColor;
	}		
	

	
	void AudioSpeed(float value){
		Setting.AudioSpeedUpFlag = true;
		
		// Speeds up only the OneShot_Audio objects present now; the flag set above is shared
		// through Setting.
		OneShot_Audio[] Tmp_arr = FindObjectsOfType(typeof(OneShot_Audio)) as OneShot_Audio[];
		
		if(Tmp_arr != null){
			for(int i = 0; i < Tmp_arr.Length; ++i){
				Tmp_arr[i].Speed(2);
			}
		}
	}
		
	/// <summary>
	/// Reached only through the tap binding made in EndAction. It undoes the time, audio and
	/// back-button changes and refreshes the fusion lab box if one exists. It opens the info box
	/// for the last entry in GameData.pets, then destroys this object, which stops all its
	/// coroutines.
	/// </summary>
	void Die(){
		if(BackButtonManager.Instance != null) BackButtonManager.Instance.SetBlockState(false);
		
		Time.timeScale = 1;
		Setting.AudioSpeedUpFlag = false;
		
		MessageBox_FusionLab FusionLabMB = FindObjectOfType(typeof(MessageBox_FusionLab)) as MessageBox_FusionLab;
		if(FusionLabMB != null){
			FusionLabMB.Refresh();
			FusionLabMB.PurchaseRefreshImm();
		}
		
		if(Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_MiniSATIInfo(new Vector3(0, 0, -85), GameData.pets.Count-1);
		if(Mng_MainTutorial.Instance != null)
			Mng_MainTutorial.Instance.NextFlagReturn();
		if(Mng_Sound.Instance!=null) Mng_Sound.Instance.BGMVolumeControl(1f);
		if(EveryPlayManager.Instance != null) EveryPlayManager.Instance.StopRecording();
		
		Destroy(gameObject);	
	}
}
