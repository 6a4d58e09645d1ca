/*
 * Drives a horizontally scrolling stage-select map in which every episode owns three consecutive
 * list items and each item covers ten stages. Init builds the list, loads the sea colours and
 * grass objects once, then jumps to the saved episode and stage. While a scroll is active (between
 * StartScroll and EndScroll), Update calls StageUpdate each frame. StageUpdate maps the list's
 * normalized scroll position to subtitles, and inside narrow windows between episodes it blends
 * the sea colours, swings the edge grass out and back, and fades the title. Once the position
 * leaves a window, a single Refresh snaps every visual to the episode it landed in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class Mng_ScrollingStage : MonoBehaviour
{
	private static Mng_ScrollingStage _instance;
	/// <summary>
	/// Lazy singleton: the first access searches the scene for the component and caches it, so it
	/// is null if none exists yet.
	/// </summary>
	public static Mng_ScrollingStage Instance
	{
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(Mng_ScrollingStage)) as Mng_ScrollingStage;
			}

			return _instance;
		}
	}

	public UIScrollList ScList_Map;
	public List<UIListItemContainer> Maps;

	public PackedSprite Ps_Sea_Upper_Left;
	public PackedSprite Ps_Sea_Upper_Right;
	public PackedSprite Ps_Sea_Bottom;

	public GameObject Go_Grasses;

	public PackedSprite Ps_Title_Left;
	public PackedSprite Ps_Title_Right;

	public SpriteText Fnt_Title;
	public SpriteText Fnt_TitleNote;

	/// <summary>
	/// Grass objects sorted by the numeric third part of their names, kept in step with
	/// Grasses_Vector, which holds each one's starting world position; both fill once, in
	/// StartGrassInit.
	/// </summary>
	private List<GameObject> Grasses = new List<GameObject>();
	private List<Vector3> Grasses_Vector = new List<Vector3>();

	/// <summary>
	/// Keys are "{episode}_SEA_Upper" and "{episode}_SEA_Bottom", with a "_HARD" suffix for the
	/// colours used when Setting.MissionLevel is above zero.
	/// </summary>
	private Dictionary<string, Color> SeaColorInformation;
	private bool InitFlag = false;
	/// <summary>
	/// Stays false until StartGrassInit has filled Grasses; ChangeLeaf checks it so that it never
	/// indexes an empty list.
	/// </summary>
	private bool GrassInitFlag = false;
	
	/// <summary>
	/// Normalized scroll distance between neighbouring list items, 1 / (Count - 1); with 10 items
	/// it is 1/9, so item k sits at scroll position k/9.
	/// </summary>
	private float interval = 0;
	/// <summary>
	/// Edges of the three episode-transition windows, set by IntervalSetting. A window starts three
	/// quarters of the way from the last item of one episode and ends a quarter of the way before
	/// the first item of the next.
	/// </summary>
	private float ep1End = 0;
	private float ep2Start = 0;
	private float ep2End = 0;
	private float ep3Start = 0;
	private float ep3End = 0;
	private float ep4Start = 0;

	/// <summary>
	/// True only between StartScroll and EndScroll; while it is false, Update does nothing.
	/// </summary>
	private bool isStage = false;
	private bool SubTitleRefreshFlag;
	
	/// <summary>
	/// Set while the scroll position is inside a transition window; once the position leaves the
	/// window, StageUpdate uses it to call Refresh exactly once, and Refresh clears it.
	/// </summary>
	private bool RefreshFlag = false;

	/// <summary>
	/// Moves one item right if one exists and locks input for the 0.5 s the scroll takes, so taps
	/// cannot stack up mid-scroll.
	/// </summary>
	public void NextActionScroll()
	{
		int stageIndex = ScList_Map.SnappedItem.Index;
		
		if((ScList_Map.Count - 1) > stageIndex)
		{
			ScList_Map.ScrollToItem(stageIndex + 1, 0.5f);
			Mng_MessageBox.instance.LockInput(0.5f);
		}
	}

	/// <summary>
	/// Mirror of NextActionScroll: at index 0 nothing happens.
	/// </summary>
	void PriorActionScroll()
	{
		int stageIndex = ScList_Map.SnappedItem.Index;

		if(stageIndex > 0)
		{
			ScList_Map.ScrollToItem(stageIndex - 1, 0.5f);
			Mng_MessageBox.instance.LockInput(0.5f);
		}
	}

	/// <summary>
	/// Item index is episode * 3, plus one for stages above 9 and one more above 19. For example,
	/// episode 2 stage 15 gives 6 + 1 = 7.
	/// </summary>
	public void StageScrollToItem(int episode, int stage, float scrollTime = 0.5f)
	{
		int index = 0;
		index += episode * 3;
		
		if(stage > 9)
		{
			index += 1;
		}
		
		if(stage > 19)
		{
			index += 1;
		}
		
		ScList_Map.ScrollToItem( index, scrollTime);
	}
	
	/// <summary>
	/// Fills the lookup read by SetSeaColor and CurrentSeaColors; Init calls it once, and a second
	/// call would only build and replace the whole dictionary.
	/// </summary>
	void InitSeaColor()
	{
		Dictionary<string, Color> colorInformation = new Dictionary<string, Color>();
		
		//EPISODE 0
		colorInformation.Add("0_SEA_Upper", new Color(0.102f, 0.4314f, 0.702f));
		colorInformation.Add("0_SEA_Bottom", new Color(0.3843f, 0.902f, 0.9569f));
		
		//EPISODE 1
		colorInformation.Add("1_SEA_Upper", new Color(0.0078f, 0.1098f, 0.2784f));
		colorInformation.Add("1_SEA_Bottom", new Color(0.0078f, 0.2588f, 0.4039f));
		
		//EPISODE 2
		colorInformation.Add("2_SEA_Upper", new Color(0f, 0.1255f, 0.1255f));
		colorInformation.Add("2_SEA_Bottom", new Color(0f, 0.4039f, 0.3725f));
		
		//EPISODE 3
		colorInformation.Add("3_SEA_Upper", new Color(0f, 0.6392f, 0.1922f));
		colorInformation.Add("3_SEA_Bottom", new Color(0f, 0.4039f, 0.3725f));
		

		//EPISODE 0 - HARD
		colorInformation.Add("0_SEA_Upper_HARD", new Color(0f, 0.0941f, 0.3373f));
		colorInformation.Add("0_SEA_Bottom_HARD", new Color(0.0039f, 0.0863f, 0.1686f));
		
		//EPISODE 1 - HARD
		colorInformation.Add("1_SEA_Upper_HARD", new Color(0.0314f, 0.0471f, 0.3961f));
		colorInformation.Add("1_SEA_Bottom_HARD", new Color(0.0039f, 0.0863f, 0.1686f));
		
		//EPISODE 2 - HARD
		colorInformation.Add("2_SEA_Upper_HARD", new Color(0f, 0.1529f, 0.2745f));
		colorInformation.Add("2_SEA_Bottom_HARD", new Color(0.0039f, 0.0863f, 0.1686f));
		
		//EPISODE 3 - HARD
		colorInformation.Add("3_SEA_Upper_HARD", new Color(0f, 0.1529f, 0.2745f));
		colorInformation.Add("3_SEA_Bottom_HARD", new Color(0.0039f, 0.0863f, 0.1686f));

		SeaColorInformation = colorInformation;
	}

	void InitGrass()
	{
		StartCoroutine(StartGrassInit());
	}

	/// <summary>
	/// The 0.1 s wait delays reading Go_Grasses' children until after the call that started this
	/// coroutine. Each child's name must split on '_' into at least three parts, the third an
	/// integer, or int.Parse or the index throws.
	/// </summary>
	IEnumerator StartGrassInit()
	{
		yield return new WaitForSeconds(0.1f);

		Transform[] grasses = new Transform[Go_Grasses.transform.childCount];

		for(int i = 0; i < grasses.Length; i++)
		{
			grasses[i] = Go_Grasses.transform.GetChild(i).transform;
		}

		// Sorts in place: for each i, any later entry with a smaller number is swapped in, so
		// position i ends with the smallest remaining number before it is appended to the lists.
		for(int i = 0; i < grasses.Length; i++)
		{
			for(int j = i; j < grasses.Length; j++)
			{
				int number1 = int.Parse( grasses[i].name.Split('_')[2]);
				int number2 = int.Parse( grasses[j].name.Split('_')[2]);

				if(number1 > number2)
				{
					Transform temp = grasses[i];
					grasses[i] = grasses[j];
					grasses[j] = temp;
				}
			}

			Grasses.Add(grasses[i].gameObject);
			Grasses_Vector.Add(grasses[i].position);
		}

		// Derives the episode from the snapped item (three items per episode, index 9 and up being
		// episode 3) so the grass starts with that episode's animation and difficulty tint.
		int episode = 0;

		if(ScList_Map.SnappedItem.Index >= 0 && ScList_Map.SnappedItem.Index < 3)
		{
			episode = 0;
		}
		
		if(ScList_Map.SnappedItem.Index >= 3 && ScList_Map.SnappedItem.Index < 6)
		{
			episode = 1;
		}
		
		if(ScList_Map.SnappedItem.Index >= 6 && ScList_Map.SnappedItem.Index < 9)
		{
			episode = 2;
		}
		
		if(ScList_Map.SnappedItem.Index >= 9)
		{
			episode = 3;
		}
		
		SetGrassAnimation(episode);

		if(Setting.MissionLevel > 0)
		{
			SetGrassColor(new Color(0.3686f, 0.3961f, 0.8392f));
		}
		else
		{
			SetGrassColor(new Color(1f, 1f, 1f));
		}

		GrassInitFlag = true;
	}
	
	/// <summary>
	/// Sea colours and grass are set up only on the first call, but every call rebuilds the list
	/// and jumps to the episode and stage saved in PlayerPrefs.
	/// </summary>
	public void Init()
	{
		if(InitFlag == false)
		{
			InitFlag = true;
			InitSeaColor();
			InitGrass();
		}

		int startEpisode = PlayerPrefs.GetInt("currentEpisode", 0);
		int startStage = PlayerPrefs.GetInt("currentStage", 0);

		MapSetting(startEpisode, startStage);
		MapState();
	}

	/// <summary>
	/// Rebuilds the list from Maps, which must hold at least one item. The episode and stage
	/// arguments are not read here; positioning happens in MapState.
	/// </summary>
	public void MapSetting(int episode, int stage)
	{
		if(ScList_Map.Count > 0)
		{
			ScList_Map.ClearList(false);
		}
		
		ScList_Map.AddItem(Maps[0]);
		for(int i = 1; i < Maps.Count; i++)
		{
			ScList_Map.AddItem(Maps[i]);
		}
		
		// Scroll positions run from 0 at the first item to 1 at the last, so this is the step
		// between neighbouring items.
		interval = 1f / (ScList_Map.Count - 1);

		IntervalSetting();

        if (Mng_LoaduserInfo.Instance != null)
           Mng_LoaduserInfo.Instance.ActState();
	}

	/// <summary>
	/// With interval 1/9, ep1End = 2.25/9 = 0.25 and ep2Start = 2.75/9 ≈ 0.306, a window centred
	/// halfway between items 2 and 3. ep4Start is exactly item 9's position.
	/// </summary>
	void IntervalSetting()
	{
		ep1End = (interval * 3) - (interval * 0.75f);
		ep2Start = (interval * 3) - (interval * 0.25f);
		
		ep2End = (interval * 6) - (interval * 0.75f);
		ep3Start = (interval * 6) - (interval * 0.25f);

		ep3End = (interval * 9) - (interval * 0.75f);
		ep4Start = (interval * 9);
	}

	/// <summary>
	/// Uses the same three-items-per-episode mapping as StageScrollToItem. It refreshes visuals
	/// first, then jumps with zero scroll time, so no transition animation plays.
	/// </summary>
	void MapState()
	{
		int currentItem = 0;
		int refreshEp = 0;

        int startEpisode = PlayerPrefs.GetInt("currentEpisode", 0);
        int startStage = PlayerPrefs.GetInt("currentStage", 0);
        
        int episodePos = startEpisode * 3;

        refreshEp = startEpisode;

        if (startStage <= 9)
        {
            currentItem = 0 + episodePos;
        }
        
        if (startStage > 9)
        {
            currentItem = 1 + episodePos;
        }
        
        if (startStage > 19)
        {
            currentItem = 2 + episodePos;
        }

        Refresh(refreshEp);

		ScList_Map.ScrollToItem(currentItem, 0);
	}
	
	/// <summary>
	/// The first part runs at once when started; after the fixed-update wait it jumps to the item
	/// and reads the snapped index to choose which episode to load. Episodes 0–2 are loaded only
	/// when a Mng_Stage instance exists; otherwise refreshEp stays 0.
	/// </summary>
	IEnumerator MapState(int episode, int stage)
	{
		int currentItem = 0;
		int refreshEp = 0;

		int episodePos = episode * 3;

		if(stage <= 9)
		{
			currentItem = 0 + episodePos;
		}
		
		if(stage > 9)
		{	
			currentItem = 1 + episodePos;
		}
		
		if(stage > 19)
		{
			currentItem = 2 + episodePos;
		}


		yield return new WaitForFixedUpdate();

		ScList_Map.ScrollToItem(currentItem, 0);

		Mng_Stage.Instance.InitLoadFlag();
		
		// A one-item list is treated as episode 0. An index of 9 or above counts as episode 3.
		if((ScList_Map.SnappedItem.Index >= 0 && ScList_Map.SnappedItem.Index < 3) || ScList_Map.Count == 1) //Episode 0
		{
			if(Mng_Stage.Instance != null)
			{
				Mng_Stage.Instance.EpisodeLoad(0);
				refreshEp = 0;
			}
		}

		else if(ScList_Map.SnappedItem.Index >= 3 && ScList_Map.SnappedItem.Index < 6)
		{
			if(Mng_Stage.Instance != null)
			{				
				Mng_Stage.Instance.EpisodeLoad(1);
				refreshEp = 1;
			}
		}
		
		else if(ScList_Map.SnappedItem.Index >= 6 && ScList_Map.SnappedItem.Index < 9)
		{			
			if(Mng_Stage.Instance != null)
			{				
				Mng_Stage.Instance.EpisodeLoad(2);
				refreshEp = 2;
			}
		}

		else if(ScList_Map.SnappedItem.Index >= 9)
		{
			refreshEp = 3;
		}

		Refresh(refreshEp);
	}

	public void Refresh(int episode)
	{
		// Cleared before StageUpdate runs below, so that nested call cannot trigger another
		// Refresh from a stale flag.
		RefreshFlag = false;
		SetSeaColor(episode);
		SetGrassAnimation(episode);

		if(Setting.MissionLevel > 0)
		{
			SetGrassColor(new Color(0.3686f, 0.3961f, 0.8392f));
		}
		else
		{
			SetGrassColor(new Color(1f, 1f, 1f));
		}

		RecoveryTitleBarAlpha();
		SetTitle(episode);
		StageUpdate();
	}

	/// <summary>
	/// StageUpdate here runs against the current scroll position, before the coroutine's wait has
	/// passed and the jump to the new item has happened.
	/// </summary>
	public void Refresh(int episode, int stage)
	{
		StartCoroutine(MapState(episode, stage));
		StageUpdate();
	}

	/// <summary>
	/// An episode outside 0–3 matches no case, so both colours stay at the default new Color(),
	/// which is transparent black.
	/// </summary>
	void SetSeaColor(int episode)
	{
		Color upper = new Color();
		Color bottom = new Color();
		
		if(Setting.MissionLevel > 0)
		{
			switch(episode)
			{
			case 0:
				SeaColorInformation.TryGetValue("0_SEA_Upper_HARD", out upper);
				SeaColorInformation.TryGetValue("0_SEA_Bottom_HARD", out bottom);
				break;
				
			case 1:
				SeaColorInformation.TryGetValue("1_SEA_Upper_HARD", out upper);
				SeaColorInformation.TryGetValue("1_SEA_Bottom_HARD", out bottom);
				break;
				
			case 2:
				SeaColorInformation.TryGetValue("2_SEA_Upper_HARD", out upper);
				SeaColorInformation.TryGetValue("2_SEA_Bottom_HARD", out bottom);
				break;
				
			case 3:
				SeaColorInformation.TryGetValue("3_SEA_Upper_HARD", out upper);
				SeaColorInformation.TryGetValue("3_SEA_Bottom_HARD", out bottom);
				break;
			}
		}
		else
		{
			switch(episode)
			{
			case 0:
				SeaColorInformation.TryGetValue("0_SEA_Upper", out upper);
				SeaColorInformation.TryGetValue("0_SEA_Bottom", out bottom);
				break;
				
			case 1:
				SeaColorInformation.TryGetValue("1_SEA_Upper", out upper);
				SeaColorInformation.TryGetValue("1_SEA_Bottom", out bottom);
				break;
				
			case 2:
				SeaColorInformation.TryGetValue("2_SEA_Upper", out upper);
				SeaColorInformation.TryGetValue("2_SEA_Bottom", out bottom);
				break;
				
			case 3:
				SeaColorInformation.TryGetValue("3_SEA_Upper", out upper);
				SeaColorInformation.TryGetValue("3_SEA_Bottom", out bottom);
				break;
			}
		}

		Ps_Sea_Upper_Left.Color = upper;
		Ps_Sea_Upper_Right.Color = upper;
		Ps_Sea_Bottom.Color = bottom;
	}

	/// <summary>
	/// Resets each grass object to its stored position with zero rotation, then loops the animation
	/// named by the episode digit followed by the skeleton object's name on track 0. For example,
	/// episode 1 and object "A" give "1A".
	/// </summary>
	void SetGrassAnimation(int episode)
	{
		StringBuilder strBuilder = new StringBuilder();

		for(int i = 0; i < Grasses.Count; i++)
		{
			Grasses[i].transform.position = Grasses_Vector[i];
			Grasses[i].transform.rotation = Quaternion.Euler(Vector3.zero);
			
			SkeletonAnimation[] skeletons = Grasses[i].GetComponentsInChildren<SkeletonAnimation>();
			
			for(int j = 0; j < skeletons.Length; j++)
			{
				strBuilder.AppendFormat("{0}{1}", episode, skeletons[j].name);
				skeletons[j].state.SetAnimation(0, strBuilder.ToString(), true);
				strBuilder.Remove(0, strBuilder.Length);
			}			
		}
	}

	/// <summary>
	/// Tints only RGB, leaving the skeleton's alpha as it is.
	/// </summary>
	void SetGrassColor(Color color)
	{
		for(int i = 0; i < Grasses.Count; i++)
		{
			SkeletonAnimation[] skeletons = Grasses[i].GetComponentsInChildren<SkeletonAnimation>();

			for(int j = 0; j < skeletons.Length; j++)
			{
				skeletons[j].skeleton.R = color.r;
				skeletons[j].skeleton.G = color.g;
				skeletons[j].skeleton.B = color.b;
			}
		}
	}

	public void StartScroll()
	{
		isStage = true;

		SubTitleRefreshFlag = true;
	}
	
	public void EndScroll()
	{
		isStage = false;

		SubTitleRefreshFlag = false;
	}

	void Update()
	{
		if(isStage == false)
			return;


		StageUpdate();
	}

	/// <summary>
	/// Each item k owns the band from (k - 0.5) to (k + 0.5) intervals and maps to subtitle (k / 3,
	/// k % 3). For example, a position of 4.2 intervals is item 4, giving (1, 1). The -1 lower
	/// bound also covers the first item when the list is pulled past its start.
	/// </summary>
	void SubTitleRefresh()
	{
		if(SubTitleRefreshFlag)
		{
			if(ScList_Map.ScrollPosition >= -1 && ScList_Map.ScrollPosition < (interval * 0.5f))
			{
				SetSubTitle(0, 0);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 0.5f) && ScList_Map.ScrollPosition < (interval * 1.5f))
			{
				SetSubTitle(0, 1);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 1.5f) && ScList_Map.ScrollPosition < (interval * 2.5f))
			{
				SetSubTitle(0, 2);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 2.5f) && ScList_Map.ScrollPosition < (interval * 3.5f))
			{
				SetSubTitle(1, 0);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 3.5f) && ScList_Map.ScrollPosition < (interval * 4.5f))
			{
				SetSubTitle(1, 1);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 4.5f) && ScList_Map.ScrollPosition < (interval * 5.5f))
			{
				SetSubTitle(1, 2);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 5.5f) && ScList_Map.ScrollPosition < (interval * 6.5f))
			{
				SetSubTitle(2, 0);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 6.5f) && ScList_Map.ScrollPosition < (interval * 7.5f))
			{
				SetSubTitle(2, 1);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 7.5f) && ScList_Map.ScrollPosition < (interval * 8.5f))
			{
				SetSubTitle(2, 2);
			}
			
			if(ScList_Map.ScrollPosition >= (interval * 8.5f))
			{
				SetSubTitle(3, 0);
			}
		}
	}

	/// <summary>
	/// Each deeper transition is checked only when the list has enough items for it: more than 3, 6
	/// or 9.
	/// </summary>
	void StageUpdate()
	{
		SubTitleRefresh();

		if(ScList_Map.Count > 3)
		{
			//Episode 0 -> 1
			if((ep1End <= ScList_Map.ScrollPosition) && (ep2Start > ScList_Map.ScrollPosition))
			{
				RefreshFlag = true;

				// Progress through the window, from 0 at ep1End to 1 at ep2Start. With interval
				// 1/9, position 2.5/9 gives (2.5 - 2.25) / 0.5 = 0.5.
				float magnification = (ScList_Map.ScrollPosition - ep1End) / (ep2Start - ep1End);

				Color[] currentColors = CurrentSeaColors(0);
				Color[] nextColors = CurrentSeaColors(1);

				ColorChange(currentColors[0], nextColors[0], Ps_Sea_Upper_Left, magnification);
				ColorChange(currentColors[0], nextColors[0], Ps_Sea_Upper_Right, magnification);
				ColorChange(currentColors[1], nextColors[1], Ps_Sea_Bottom, magnification);
				
				ChangeLeaf(magnification);

				Title_GrassChange(1, magnification, (ep1End), (ep2Start));

			}

			else if(ScList_Map.ScrollPosition < ep1End && RefreshFlag)
			{
				Refresh(0);
			}

			else if((ScList_Map.ScrollPosition > ep2Start && ScList_Map.ScrollPosition < ep2End) && RefreshFlag)
			{
				Refresh(1);
			}

			if(ScList_Map.Count > 6)
			{
				//Episode 1 -> 2
				if((ep2End <= ScList_Map.ScrollPosition) && (ep3Start > ScList_Map.ScrollPosition))
				{
					RefreshFlag = true;

					float magnification = (ScList_Map.ScrollPosition - ep2End) / (ep3Start - ep2End);
					
					Color[] currentColors = CurrentSeaColors(1);
					Color[] nextColors = CurrentSeaColors(2);

					ColorChange(currentColors[0], nextColors[0], Ps_Sea_Upper_Left, magnification);
					ColorChange(currentColors[0], nextColors[0], Ps_Sea_Upper_Right, magnification);
					ColorChange(currentColors[1], nextColors[1], Ps_Sea_Bottom, magnification);
					
					ChangeLeaf(magnification);

					Title_GrassChange(2, magnification, (ep2End), (ep3Start));

				}

				else if(ScList_Map.ScrollPosition < ep2End && ScList_Map.ScrollPosition > ep2Start && RefreshFlag)
				{
					Refresh(1);				
				}
				
				else if(ScList_Map.ScrollPosition >= ep3Start && ScList_Map.ScrollPosition < ep3End && RefreshFlag)
				{
					Refresh(2);
				}

				if(ScList_Map.Count > 9)
				{
					//Episode 2 -> 3
					if((ep3End <= ScList_Map.ScrollPosition) && (1 > ScList_Map.ScrollPosition))
					{
						RefreshFlag = true;

						float magnification = (ScList_Map.ScrollPosition - ep3End) / (ep4Start - ep3End);

						Color[] currentColors = CurrentSeaColors(2);
						Color[] nextColors = CurrentSeaColors(3);

						ColorChange(currentColors[0], nextColors[0], Ps_Sea_Upper_Left, magnification);
						ColorChange(currentColors[0], nextColors[0], Ps_Sea_Upper_Right, magnification);
						ColorChange(currentColors[1], nextColors[1], Ps_Sea_Bottom, magnification);
						
						ChangeLeaf(magnification);

						Title_GrassChange(3, magnification, (ep3End), (ep4Start));

					}

					else if(ScList_Map.ScrollPosition < ep3End && ScList_Map.ScrollPosition > ep3Start && RefreshFlag)
					{
						Refresh(2);				
					}
					
					else if(ScList_Map.ScrollPosition >= ep3End && RefreshFlag)
					{
						Refresh(3);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the upper colour at [0] and the bottom colour at [1]; an unmatched episode leaves
	/// both at transparent black.
	/// </summary>
	Color[] CurrentSeaColors(int episode)
	{
		Color[] stageColors = new Color[2];

		if(Setting.MissionLevel > 0)
		{
			switch(episode)
			{
			case 0:
				SeaColorInformation.TryGetValue("0_SEA_Upper_HARD", out stageColors[0]);
				SeaColorInformation.TryGetValue("0_SEA_Bottom_HARD", out stageColors[1]);
				break;
				
			case 1:
				SeaColorInformation.TryGetValue("1_SEA_Upper_HARD", out stageColors[0]);
				SeaColorInformation.TryGetValue("1_SEA_Bottom_HARD", out stageColors[1]);
				break;
				
			case 2:
				SeaColorInformation.TryGetValue("2_SEA_Upper_HARD", out stageColors[0]);
				SeaColorInformation.TryGetValue("2_SEA_Bottom_HARD", out stageColors[1]);
				break;
				
			case 3:
				SeaColorInformation.TryGetValue("3_SEA_Upper_HARD", out stageColors[0]);
				SeaColorInformation.TryGetValue("3_SEA_Bottom_HARD", out stageColors[1]);
				break;
			}
		}
		else
		{
			switch(episode)
			{
			case 0:
				SeaColorInformation.TryGetValue("0_SEA_Upper", out stageColors[0]);
				SeaColorInformation.TryGetValue("0_SEA_Bottom", out stageColors[1]);
				break;
				
			case 1:
				SeaColorInformation.TryGetValue("1_SEA_Upper", out stageColors[0]);
				SeaColorInformation.TryGetValue("1_SEA_Bottom", out stageColors[1]);
				break;
				
			case 2:
				SeaColorInformation.TryGetValue("2_SEA_Upper", out stageColors[0]);
				SeaColorInformation.TryGetValue("2_SEA_Bottom", out stageColors[1]);
				break;
				
			case 3:
				SeaColorInformation.TryGetValue("3_SEA_Upper", out stageColors[0]);
				SeaColorInformation.TryGetValue("3_SEA_Bottom", out stageColors[1]);
				break;
			}
		}

		return stageColors;
	}
	
	/// <summary>
	/// Linear blend: a magnification of 0 gives the current colour, 1 gives the next, and 0.5 gives
	/// the midpoint of each channel.
	/// </summary>
	void ColorChange(Color currentStageColor, Color nextStageColor, PackedSprite ColorObject, float magnification)
	{
		Color color = ColorObject.Color;
		
		color = currentStageColor + ((nextStageColor - currentStageColor) * magnification);
		
		ColorObject.Color = color;
	}

	/// <summary>
	/// Values above 1 are clamped; the move itself is applied after the frame finishes rendering.
	/// </summary>
	void ChangeLeaf(float percent)
	{
		if(GrassInitFlag == false)
			return;
		
		if(percent >= 1)
			percent = 1;
		
		StartCoroutine(ChangeLeafCoroutine(percent));
	}
	
	/// <summary>
	/// Indexes Grasses[0] to Grasses[6] directly, so Go_Grasses needs at least seven children. The
	/// flags give each object's vertical-versus-horizontal, rotation and direction choices.
	/// </summary>
	IEnumerator ChangeLeafCoroutine(float percent)
	{
		yield return new WaitForEndOfFrame();
		
		EdgeObjectsOutIn(Grasses[0], Grasses_Vector[0], percent, false, true, false); //isMovedY , isRotate
		EdgeObjectsOutIn(Grasses[1], Grasses_Vector[1], percent, false, true, true);
		EdgeObjectsOutIn(Grasses[2], Grasses_Vector[2], percent, false, true, true);
		EdgeObjectsOutIn(Grasses[3], Grasses_Vector[3], percent, false, true, false);
		EdgeObjectsOutIn(Grasses[4], Grasses_Vector[4], percent, false, true, false);
		EdgeObjectsOutIn(Grasses[5], Grasses_Vector[5], percent, false, true, true);
		EdgeObjectsOutIn(Grasses[6], Grasses_Vector[6], percent, true, false, true);
	}

	/// <summary>
	/// The fold at 0.5 turns progress into a triangle: objects move out until the window's midpoint
	/// and return by its end. At 0.25 (or 0.75) the factor m * 2 is 0.5, giving 30° of rotation,
	/// -100 in x and -25 in y before any swap or reversal.
	/// </summary>
	void EdgeObjectsOutIn(GameObject target, Vector3 baseVector, float magnification, bool isMovedY, bool isRotate, bool reverseMove)
	{
		if(magnification > .5f)
		{
			magnification = 1f - magnification;
		}
		
		float rotate_z = 60f * magnification * 2f;
		float realpos_x = -200f * magnification * 2f;
		float realpos_y = -50f * magnification * 2f;
		
		// Vertical mode moves along y by the larger horizontal distance and leaves x at its base
		// value.
		if(isMovedY)
		{
			realpos_y = realpos_x;
			realpos_x = 0;
		}
		
		if(reverseMove)
		{
			rotate_z = -rotate_z;
			realpos_x = -realpos_x;
			realpos_y = -realpos_y;
		}
		
		target.transform.position = new Vector3(baseVector.x + realpos_x, baseVector.y + realpos_y, baseVector.z);

		if(isRotate)
		{
			// Only the z angle is driven here; the quaternion's x and y components are passed in
			// as Euler angles.
			Vector3 vec_rotate_z = new Vector3 (target.transform.rotation.x, target.transform.rotation.y, rotate_z);
			target.transform.rotation = Quaternion.Euler(vec_rotate_z);
		}
	}

	/// <summary>
	/// Before the window's midpoint the previous episode's title, last subtitle and grass
	/// animations are shown; from the midpoint on, the next episode's are shown, so the switch
	/// happens when the title is fully faded.
	/// </summary>
	void Title_GrassChange(int episode, float magnification, float currentStageEndPositionX, float nextStageStartPositionX)
	{
		float midpoint = currentStageEndPositionX + ((nextStageStartPositionX - currentStageEndPositionX) / 2f);
		StringBuilder strBuilder = new StringBuilder();

		if(ScList_Map.ScrollPosition < midpoint)
		{
			SetTitle(episode - 1);
			SetSubTitle(episode - 1, 2);

			for(int i = 0; i < Grasses.Count; i++)
			{
				SkeletonAnimation[] skeletons = Grasses[i].GetComponentsInChildren<SkeletonAnimation>();
				
				for(int j = 0; j < skeletons.Length; j++)
				{
					strBuilder.AppendFormat("{0}{1}", (episode - 1), skeletons[j].name);
					Spine.TrackEntry current = skeletons[j].state.GetCurrent(0);
					// Sets the animation only when it differs from the one on track 0, because
					// SetAnimation is called every frame here and would otherwise restart the
					// loop.
					if(current == null || current.Animation.Name != strBuilder.ToString())
						skeletons[j].state.SetAnimation(0, strBuilder.ToString(), true);
					strBuilder.Remove(0, strBuilder.Length);
				}			
			}
		}
		else
		{
			SetTitle(episode);
			SetSubTitle(episode, 0);

			for(int i = 0; i < Grasses.Count; i++)
            {
				SkeletonAnimation[] skeletons = Grasses[i].GetComponentsInChildren<SkeletonAnimation>();
				
				for(int j = 0; j < skeletons.Length; j++)
				{
					strBuilder.AppendFormat("{0}{1}", episode, skeletons[j].name);
					Spine.TrackEntry current = skeletons[j].state.GetCurrent(0);
					if(current == null || current.Animation.Name != strBuilder.ToString())
						skeletons[j].state.SetAnimation(0, strBuilder.ToString(), true);
					strBuilder.Remove(0, strBuilder.Length);
				}			
			}
		}

		// Same triangle as EdgeObjectsOutIn: alpha = 1 - 2 * folded value. For example, a
		// magnification of 0.3 gives alpha 0.4, and 0.5 gives 0, fully hidden.
		if(magnification > .5f)
		{
			magnification = 1f - magnification;
		}

		Color color = Ps_Title_Left.Color;

		color = Ps_Title_Right.Color;

		color.a = 1f - (magnification * 2f);

		Ps_Title_Left.Color = color;
		Ps_Title_Right.Color = color;

		Fnt_Title.Color = color;
		Fnt_TitleNote.Color = color;
	}

	/// <summary>
	/// Restores the title bars to opaque white after a fade; the title text gets the same reset in
	/// SetTitle.
	/// </summary>
	void RecoveryTitleBarAlpha()
	{
		Ps_Title_Left.Color = new Color(1f, 1f , 1f);
		Ps_Title_Right.Color = new Color(1f, 1f, 1f);
	}

	void SetTitle(int episode)
	{
		// Builds the localization key, for example "MainTitle02" for episode 2, or
		// "MainTitle02_HARD" when MissionLevel is above zero.
		string tag = string.Format("MainTitle0{0}", episode);

		if(Setting.MissionLevel > 0)
		{
			tag = string.Format("{0}{1}", tag, "_HARD");
		}

		// Resetting to opaque white also undoes any fade alpha that Title_GrassChange set.
		Fnt_Title.Color = new Color(1f, 1f, 1f);
		Fnt_Title.Text = Localization.instance.Get(tag);
	}
	
	void SetSubTitle(int episode, int viewIndex)
	{
		string tag = string.Format("MainTitleNote{0}_{1}", episode, viewIndex);
		
		if(Setting.MissionLevel > 0)
		{
			tag = string.Format("{0}{1}", tag, "_HARD");
		}
		
		if(tag.Equals(Fnt_TitleNote.text))
			return;

		Fnt_TitleNote.Color = new Color(1f, 1f, 1f);
		Fnt_TitleNote.Text = Localization.instance.Get(tag);
	}

	/// <summary>
	/// Refresh sets the episode's visuals and its first subtitle; the subtitle is then replaced
	/// with the given act's note.
	/// </summary>
	public void ForceSetting(int episode, int act)
	{
		Refresh(episode);
		SetSubTitle(episode, act);
	}
}
