/// <summary>
/// Pickup odds of one rarity of the mini SATI capsule (GameData.GachaProb): RareIs_1 is the
/// rarity (GachaManager.RareType), Prob its current chance in percent, DefaultProb the chance it
/// returns to with Initialize (e.g. when a pet event ends).
/// </summary>
public class GachaProbInfo
{
	public SInt RareIs_1 = new SInt();
	public SInt Prob = new SInt();
	public SInt DefaultProb = new SInt();

	public GachaProbInfo()
	{
	}

	public GachaProbInfo(int rareType, int defaultProb)
	{
		RareIs_1.set(rareType);
		DefaultProb.set(defaultProb);
		Initialize();
	}

	public void Initialize()
	{
		Prob.set(DefaultProb.get());
	}
}
