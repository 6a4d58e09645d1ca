/// <summary>
/// What the shared pet dialog (MessageBox_MinisatiState) asks to confirm: enlarging the pet
/// inventory for gems (MB_MinisatiState_Box), fusing pets for gold (MB_MinisatiState_Fusion) or
/// selling a pet (MB_MinisatiState_Sell).
/// </summary>
public enum BoxState
{
	Box = 0,
	Fusion,
	Sell,
}
