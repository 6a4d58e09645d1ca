/// <summary>
/// One piece of furniture the player owns: Number is the kind (CV.furniture: 0 AUDIO .. 2 CAT ..
/// 10 WALL_DECO), Index the variant of that kind, IsNew 1 until the player has looked at it.
/// </summary>
public class FURNITURE
{
	public int Number;
	public int Index;
	public int IsNew;

	public FURNITURE()
	{
	}

	public FURNITURE(int number, int index, int isNew)
	{
		Number = number;
		Index = index;
		IsNew = isNew;
	}
}
