/// <summary>
/// Blueprint pieces of one SATI (GameData.blueprint): SATIType 1..5, CurrentCount the pieces
/// held, CurrentAnimCount the count the UI has already shown (a higher CurrentCount plays the
/// new-piece animation).
/// </summary>
public class BlueprintInfo
{
	public SInt SATIType = new SInt();
	public SInt CurrentCount = new SInt();
	public SInt CurrentAnimCount = new SInt();

	public BlueprintInfo()
	{
	}

	public BlueprintInfo(int satiType)
	{
		SATIType.set(satiType);
	}
}
