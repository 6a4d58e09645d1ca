/*
 * Plays enemy voice clips by building a resource path from the enemy type and passing it to
 * Mng_Audios as a one-shot sound. A static accessor searches the scene for the instance on first
 * use and caches it. Die and Idle clips pick a random numbered variant, while Blowed has a single
 * clip.
 */
using UnityEngine;

public	class Mng_AudioVoice	: MonoBehaviour
{
	private static	Mng_AudioVoice s_Instance	= null;
	
	public static Mng_AudioVoice instance
	{
		get
		{
			// While no instance exists, the scene search runs again on every access.
			if(s_Instance == null)
				s_Instance = FindObjectOfType(typeof(Mng_AudioVoice)) as Mng_AudioVoice;

			return s_Instance;
		}
	}


	public	void	PlayEnemiesDie(EnemiesType enemyType)
	{
		string	sPath	= Mng_Text.CombineString("Sounds/Voice/Enemies/", GetEnemiesName(enemyType));

		// The integer Random.Range excludes its upper bound, so the die variant is 0, 1 or 2.
		int	index	= Random.Range(0, 3);
		sPath	= Mng_Text.CombineString(sPath, "Die", index.ToString());

		Mng_Audios.instance.OneShotAudio(sPath, true);
	}

	public	void	PlayEnemiesBlowed(EnemiesType enemyType)
	{
		string	sPath	= Mng_Text.CombineString("Sounds/Voice/Enemies/", GetEnemiesName(enemyType), "Blowed");

		Mng_Audios.instance.OneShotAudio(sPath, true);
	}

	public	void	PlayEnemiesIdle(EnemiesType enemyType)
	{
		string	sPath	= Mng_Text.CombineString("Sounds/Voice/Enemies/", GetEnemiesName(enemyType));

		// The idle variant is 0 to 3, one more than the die variants.
		int	index	= Random.Range(0, 4);
		sPath	= Mng_Text.CombineString(sPath, "Idle", index.ToString());

		Mng_Audios.instance.OneShotAudio(sPath, true);
	}

	string	GetEnemiesName(EnemiesType enemyType)
	{
		// Types not listed in the switch return an empty name, so no enemy folder is added to the
		// path.
		string	sEnemyName	= string.Empty;

		switch(enemyType)
		{
			case	EnemiesType.Apple		: sEnemyName	= "Apple/";		break;
			case	EnemiesType.Orange		: sEnemyName	= "Orange/";	break;
			case	EnemiesType.Strawberry	: sEnemyName	= "Strawberry/";break;
			case	EnemiesType.Pineapple	: sEnemyName	= "Pineapple/";	break;
			case	EnemiesType.Watermelon	: sEnemyName	= "Watermelon/";break;
		}

		return sEnemyName;
	}
}
