// The scene table: scene 3, playing a stage.
using UnityEngine;

public static partial class Scenes
{
	static void Stage()
	{
		Root("GameManager", typeof(GameManager));
		Root("Mng_Wave", typeof(Mng_Wave));
		Root("Spawner_Enemies", typeof(Spawner_Enemies));
		Root("Mng_PlayValues", typeof(Mng_PlayValues));
		Root("Mng_HiddenMissions", typeof(Mng_HiddenMissions));
		Root("Mng_Controller", typeof(Mng_Controller));
		Root("Mng_Score", typeof(Mng_Score));
		Root("Mng_Earth", typeof(Mng_Earth));
		Root("Mng_Effect", typeof(Mng_Effect));
		Root("Mng_Audios", typeof(Mng_Audios));
		Root("Mng_Shaking", typeof(Mng_Shaking));
		Root("Mng_Tutorial", typeof(Mng_Tutorial));
		Root("Mng_Dialogue", typeof(Mng_Dialogue));
		Root("Mng_BG", typeof(Mng_BG));
		Root("NormalWaveData", typeof(NormalWaveData));
		Root("BackButtonManager", typeof(BackButtonManager));
	}
}
