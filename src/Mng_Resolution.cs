using UnityEngine;

/// <summary>
/// Screen scale factors against the 640x1136 base the game was laid out for. World units are
/// screen pixels with the origin at the screen centre (the orthographic camera size is half the
/// screen height), so the screen edges sit at plus or minus half the width and height.
/// Everything is read from Screen on each use.
/// </summary>
public static class Mng_Resolution
{
	private const float BASE_WIDTH = 640.0f;
	private const float BASE_HEIGHT = 1136.0f;

	/// <summary>
	/// Screen width over the base width, e.g. 1080 wide gives 1.6875.
	/// </summary>
	public static float ScreenRateWidth
	{
		get { return Screen.width / BASE_WIDTH; }
	}

	/// <summary>
	/// Screen height over the base height, e.g. 1920 high gives about 1.690.
	/// </summary>
	public static float ScreenRateHeight
	{
		get { return Screen.height / BASE_HEIGHT; }
	}

	/// <summary>
	/// Scale of the play field: sizes, distances and speeds given in base pixels are multiplied
	/// by it. The field is fitted to the screen width, as ResolutionController does for 3:2
	/// screens (640x960 gives 1).
	/// </summary>
	public static float ScreenRate
	{
		get { return ScreenRateWidth; }
	}

	/// <summary>
	/// Scale of UI made for the base screen: the smaller of the two rates, so the UI fits both
	/// ways. On the base aspect it equals ScreenRate; on a wider screen (e.g. 640x960) it is
	/// smaller (0.845), which SetUISize applies to UI when ScreenType is not Normal.
	/// </summary>
	public static float UIScreenRate
	{
		get { return Mathf.Min(ScreenRateWidth, ScreenRateHeight); }
	}

	/// <summary>
	/// Half the screen width in world units: the right edge of the screen.
	/// </summary>
	public static float ScreenHalfWidth
	{
		get { return Screen.width * 0.5f; }
	}

	private static float ScreenHalfHeight
	{
		get { return Screen.height * 0.5f; }
	}

	/// <summary>
	/// Aspect class of the screen (height over width), by the nearest of 16:9 (the base,
	/// 1136/640), 3:2 and 4:3. 16:10 counts as 3:2.
	/// </summary>
	public static ScreenType ScreenType
	{
		get
		{
			if (Screen.width <= 0)
			{
				return ScreenType.Normal;
			}

			float aspect = (float)Screen.height / (float)Screen.width;

			if (aspect >= (16f / 9f + 3f / 2f) * 0.5f)
			{
				return ScreenType.Normal;
			}

			if (aspect >= (3f / 2f + 4f / 3f) * 0.5f)
			{
				return ScreenType.Rate_3_2;
			}

			return ScreenType.Rate_4_3;
		}
	}

	/// <summary>
	/// True when x lies outside the screen width widened by rate: |x| > ScreenHalfWidth * rate.
	/// Rate 1 is the screen edge, 0.95 just inside it, 1.5 half a screen beyond it.
	/// </summary>
	public static bool CheckOut(float x, float rate)
	{
		return Mathf.Abs(x) > ScreenHalfWidth * rate;
	}

	/// <summary>
	/// True when the point lies outside the screen rectangle scaled by rate around the centre,
	/// to the side or above/below.
	/// </summary>
	public static bool CheckOut(Vector3 pos, float rate)
	{
		return Mathf.Abs(pos.x) > ScreenHalfWidth * rate || Mathf.Abs(pos.y) > ScreenHalfHeight * rate;
	}
}

/// <summary>
/// Screen aspect classes of Mng_Resolution.ScreenType. Normal is the 16:9 base (640x1136).
/// </summary>
public enum ScreenType
{
	Normal = 0,
	Rate_3_2,
	Rate_4_3,
}
