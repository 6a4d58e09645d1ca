/*
 * Keeps static play and spawner clocks that advance during play by a shared time scale, and shows
 * wave progress on a slider. SetWaveEndTime marks the wave start from the current spawner time,
 * which FixedUpdate uses to fill the slider.
 */
using UnityEngine;

public class Mng_Timer : MonoBehaviour {

	public static float StartTime;
	
	public static float SpawnerTime;
	public static float PlayTime;
	
	public static float TimeScale;
	public static float TimeRate;
	public UISlider SL_Progress;
	public static float WaveEndTime;
	public static float WaveStartTime;
	public static bool OnStopSpawner = false;
	
	void Awake()
	{
		OnStopSpawner = false;
		
		SpawnerTime = 0.0f;
		PlayTime = 0.0f;
		TimeScale = 1.0f;
		TimeRate = 1.0f;
		SL_Progress.Value = 0;
	}
	
	
	public static void StartTimer()
	{
		
		SpawnerTime = 0.0f;
		PlayTime = 0.0f;
		StartTime = Time.time;
	}
	
	void FixedUpdate()
	{
		if(GameManager.gameState != GameState.Play) return;
		
		PlayTime += Time.deltaTime * TimeScale;
		SpawnerTime += Time.deltaTime * TimeScale;
		
		if(Mng_Wave.waveType == WaveCategory.Fever) return;
		
		if(OnStopSpawner == false)
		{
			if(WaveEndTime > 0.0f)
			{
				// For example, start 10, now 15 and length 20 gives 0.25.
				SL_Progress.Value = (SpawnerTime - WaveStartTime) / WaveEndTime;
			}
			else SL_Progress.Value = 1;
		}
	}
	
	public static void SetWaveEndTime(float TmpEndTime)
	{
		WaveStartTime = SpawnerTime;
		WaveEndTime = TmpEndTime;
	}
	
	public static void AddTimeScale(float TmpTimeScale)
	{
		if(TmpTimeScale == 0) return;
		TimeScale += TmpTimeScale;
		
		// TimeRate stays the inverse of TimeScale (scale 2 gives rate 0.5), and a zero scale gives
		// rate 0.
		if(TimeScale != 0) TimeRate = 1 / TimeScale;
		else TimeRate = 0;
	}
	
	public static float GetWaveProgressRate()
	{
		// With WaveLastTime 30 and 10 seconds to the next wave, the rate is 20/30; only the top is
		// clamped.
		float Rate = (Mng_Wave.WaveLastTime - (Mng_Wave.NextWaveStartTime - SpawnerTime)) / Mng_Wave.WaveLastTime;
		if(Rate > 1) Rate = 1;
		
		return Rate;
	}
}
