/*
 * Fits scenes to the device screen against a 640×1136 reference and keeps one controller across
 * scene loads. Init works out width and height ratios and the aspect ratio and stores them in
 * static fields. Awake and OnLevelWasLoaded use those values to stretch root objects, resize
 * particles and start ResolutionObject scaling. OnApplicationPause forces a reset when the app has
 * been paused too long.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ResolutionController : MonoBehaviour {
	
	public GameObject Go_MngServer;

	public static float widthRevision;
	public static float heightRevision;
	
	public static float ScreenScaleX = 1.0f;
	public static float ScreenScaleY = 1.0f;
	
	public static float sizeProportion;

	
	public int SpeedRate = 0; 	// 연습모드 - 적속도배율.
	public bool IsTestMode = false;		// 연습모드에 진입.
	public int Episode = 0;
	public int Stage = 0;
	
	public int HardEpisode = 0;
	public int HardStage = 0;
	
	/// <summary>
	/// When more than one controller exists, this one destroys its own GameObject. Destroy takes
	/// effect at the end of the frame, so the rest of Init and Awake still run. Example for a
	/// 1080×1920 screen: widthRevision 1.6875, heightRevision ≈ 1.690, sizeProportion ≈ 1.778.
	/// </summary>
	void Init()
	{
		Screen.sleepTimeout = (int)SleepTimeout.SystemSetting;
		
		ResolutionController[] ritem = (ResolutionController[])FindObjectsOfType( typeof(ResolutionController) );

		if( ritem != null && ritem.Length > 1 ) {
			for( int i = 0; i < ritem.Length; i++ ) {
				if( ritem[i] == this ) Destroy( ritem[i].gameObject );
			}
		}
		DontDestroyOnLoad( this );

		float BASE_WIDTH = 640.0f;
		
		float BASE_HEIGHT = 1136.0f;
		
		
		
		if( BASE_WIDTH != 0 ) widthRevision = Screen.width / BASE_WIDTH;
		if( BASE_HEIGHT != 0 ) heightRevision = Screen.height / BASE_HEIGHT;
		
		sizeProportion = (float)Screen.height/(float)Screen.width;

		ScreenScaleY = widthRevision/heightRevision;
		ScreenScaleX = heightRevision/widthRevision;

		// An aspect ratio of exactly 1.5, such as 640×960, switches the height base to 960, so
		// both revisions become 1. ScreenScaleX and ScreenScaleY keep the 1136-based values
		// computed above.
		if(sizeProportion == 1.5f)
		{
			heightRevision = (float)Screen.height / 960;
			widthRevision = (float)Screen.width / 640;
		}
	}

	
	void Awake() {

		int targetQualityLevel = -1;

		Application.targetFrameRate = 60;

		targetQualityLevel = 2;

		if (Application.platform == RuntimePlatform.Android) {
			targetQualityLevel = 0;
		}

		if (targetQualityLevel >= 0) {
			QualitySettings.SetQualityLevel (targetQualityLevel);
		}

		FADebug.Log("QLevel : " + QualitySettings.GetQualityLevel());

		FADebug.Log("Application.targetFrameRate : " + Application.targetFrameRate);

		Init();
		// Stretches only root objects that are loaded and active when Awake runs; scaling a root
		// also scales its children, and z is left unchanged.
		Transform[] tempObjs = (Transform[])GameObject.FindObjectsOfType( typeof(Transform) );		
		if(tempObjs != null) {
			for(int i = 0 ; i < tempObjs.Length ; i++) {
				if(tempObjs[i] != null && tempObjs[i].parent == null && tempObjs[i].gameObject != gameObject) {
					tempObjs[i].localScale = new Vector3(tempObjs[i].localScale.x * widthRevision, tempObjs[i].localScale.y * heightRevision, tempObjs[i].localScale.z);
				}
			}
		}
		
		
		// 레졸루션 포지션 변경하기.
		SizeResolution();

		// Runs after the root stretch and undoes it for the server object. Go_MngServer must be
		// assigned here, because unlike OnLevelWasLoaded, Awake has no fallback.
		Go_MngServer.transform.localScale = Vector3.one;
		
		Application.runInBackground = false;
    }

    private DateTime saveTime = DateTime.Now;
    void OnApplicationPause(bool pauseStatus) {


        if (pauseStatus == true) {
            // 정지
            saveTime = DateTime.Now;

        }
        else {
            // 재 시작
            DateTime newTime = DateTime.Now;

            TimeSpan deltaTime = newTime - saveTime;
            // Thresholds are in seconds: 600 outside the InGame scene and 3600 inside it. Abs also
            // triggers the reset when the clock has moved back by more than the threshold.
            float minute = 600;

            if(Application.loadedLevel == (int)CV.Scenes.InGame) {
                minute = 3600;
            }

            if(Mathf.Abs((int)deltaTime.TotalSeconds) > minute) {
                // 어떤 판단의 시작이 소요되는 시간이 지났다면 메인으로 강제 이동 시킴.
                ResetManager.ForceReset();
            }

        }
    }
	
	public void OnLevelWasLoaded(int Level)
	{
		Time.timeScale = 1.0f;
		transform.localScale = Vector3.one;
		
		if(Go_MngServer != null)
		{
			Go_MngServer.transform.localScale = Vector3.one;
		}
		else
		{
			Go_MngServer = (Mng_Server.Instance as Mng_Server).gameObject;
			Go_MngServer.transform.localScale = Vector3.one;
		}
		
		// Only these five scenes get the root stretch, the particle resize and SizeResolution.
		// Objects named "IgnoreResize" and the server object are skipped.
		switch(Level)
		{
		case (int)CV.Scenes.InGame:
		case (int)CV.Scenes.Promotion:
		case (int)CV.Scenes.ResultUI:
		case (int)CV.Scenes.EPCutScene:
		case (int)CV.Scenes.Talk:
			Transform[] tempObjs = (Transform[])GameObject.FindObjectsOfType( typeof(Transform) );		
			if(tempObjs != null) {
				for(int i = 0 ; i < tempObjs.Length ; i++) {
					if(tempObjs[i] != null && tempObjs[i].parent == null && tempObjs[i].gameObject != gameObject && !string.Equals(tempObjs[i].gameObject.name, "IgnoreResize") && tempObjs[i].gameObject != Go_MngServer) {
						tempObjs[i].localScale =  new Vector3(tempObjs[i].localScale.x * widthRevision, tempObjs[i].localScale.y * heightRevision, tempObjs[i].localScale.z );
						
						
					}
				}
			}
			
			ParticleSystem[] particleObjs = (ParticleSystem[])GameObject.FindObjectsOfType(typeof(ParticleSystem));
			
			if(particleObjs != null)
			{
				for(int cnt = 0 ; cnt < particleObjs.Length ; ++cnt)
				{
					
					if(particleObjs[cnt] != null)
					{
						// Particle start size is multiplied by the height-to-width ratio, about
						// 1.78 on a 1080×1920 screen.
						particleObjs[cnt].startSize = particleObjs[cnt].startSize * sizeProportion;
					}
				}
			}
			
			// 레졸루션 포지션 변경하기.
			SizeResolution();
			break;
		}
		
		// The input block runs for the cut-scene level unless the main scene is already in its
		// talk state.
		if(Level == (int)CV.Scenes.EPCutScene
           && Setting.MainSceneState != Mng_Main.JOB_SCENE_TALK)
		{
			StartCoroutine(UIBlock_Ahto());
		}
	}

	
	public void SizeResolution()
	{
		ResolutionObject[] itemTemp = (ResolutionObject[])FindObjectsOfType( typeof(ResolutionObject) );

		// Only screens no taller than about 16:9 start ResolutionObject scaling; a 19.5:9 screen,
		// with a ratio of about 2.17, skips it.
		if( itemTemp != null && sizeProportion < 1.78f) {
			for(int i = 0 ; i < itemTemp.Length ; ++i) {
				StartCoroutine(itemTemp[i].ScaleChange());
			}
		}
	}
	
	/// <summary>
	/// Waits one fixed step, then locks input for one second of scaled time. It unlocks only if the
	/// main scene has not entered its talk state meanwhile, and does nothing when there is no
	/// UIManager.
	/// </summary>
	IEnumerator UIBlock_Ahto()
	{
		// UI Block Process.
		if(UIManager.instance != null)
		{
			yield return new WaitForFixedUpdate();
				
			UIManager.instance.LockInput();

			yield return new WaitForSeconds(1.0f);
			
			if(Setting.MainSceneState != Mng_Main.JOB_SCENE_TALK)
			{
				UIManager.instance.UnlockInput();
			}
		}
	}
}
