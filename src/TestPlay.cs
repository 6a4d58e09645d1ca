/*
 * A serializable group of test-play settings: switches for test mode, audio, dialogue skipping, a
 * grid overlay and coordinates, plus the mission, episode, stage, levels, pets, shakers, starting
 * items and time scale to play with.
 */
using UnityEngine;

[System.Serializable]
public class TestPlay
{
	public bool			On					= false;
    public bool			OffAudio			= false;
    public bool			OnIgnoreDialogue	= false;
    public bool			OnGrid				= false;
    /// <summary>
    /// The grid colour defaults to white at half opacity.
    /// </summary>
    public Color		GridColor			= new Color (1f, 1f, 1f, 0.5f);
	public bool			OnCoordinate		= false;

	public MissionLevel 
						missionLevel;
	public int			Episode;
	public int			Stage;
	public int			WaveLevel;
	public int			EarthLevel;

	public int			SATIType;
	public int			SATILevel;

	public int			BaseSkillLevel;


	/// <summary>
	/// Pet slots 0 and 1 each use the same five fields: type, level, evolve, bonus rate and
	/// passive.
	/// </summary>
	public int			Pet_0_Type;
	public int			Pet_0_Level;
	public int			Pet_0_Evolve;
	/// <summary>
	/// The bonus rate starts at 1 rather than 0.
	/// </summary>
	public float		Pet_0_BonusRate		= 1f;
	public PetPassiveType
						Pet_0_Passive;


	public int			Pet_1_Type;
	public int			Pet_1_Level;
	public int			Pet_1_Evolve;
	public float		Pet_1_BonusRate		= 1f;
	public PetPassiveType
						Pet_1_Passive;


	/// <summary>
	/// Three shaker slots are held as separate fields rather than an array.
	/// </summary>
	public ShakerType	ShakerSlot0;
	public ShakerType	ShakerSlot1;
	public ShakerType	ShakerSlot2;

	public ItemType		StartingItemType;
	public int			ItemCount_Bomb;
	public int			ItemCount_Revival;

	public float		TimeScale;
}
