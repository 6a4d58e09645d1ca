// The scene table: scene 6, the home map (house, furniture, farming, cats).
using UnityEngine;

public static partial class Scenes
{
	static void Home()
	{
		Root("Mng_BtnFunction", typeof(Mng_BtnFunction));
		Root("Mng_Home", typeof(Mng_Home));
		Root("Mng_EditHome", typeof(Mng_EditHome));
		Root("Mng_FarmingHome", typeof(Mng_FarmingHome));
		Root("Mng_Cat", typeof(Mng_Cat));
		Root("Mng_CheckNotification", typeof(Mng_CheckNotification));
		Root("Mng_MainTutorial", typeof(Mng_MainTutorial));
		Root("BackButtonManager", typeof(BackButtonManager));
	}
}
