/// <summary>
/// Items the player holds (GameData.items): bombs and revivals for a stage, random-item coupons,
/// and the normal and rare capsule tickets for mini SATI pickups.
/// </summary>
public class ItemInfo
{
	public SInt BoomItemCount = new SInt();
	public SInt RevivalItemCount = new SInt();
	public SInt RandomItemCupon = new SInt();
	public SInt NormalCapsuleCupon = new SInt();
	public SInt RareCapsuleCupon = new SInt();
}
