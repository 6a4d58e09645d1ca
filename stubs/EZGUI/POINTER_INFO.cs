// Stand-in for the EZ GUI asset: POINTER_INFO and its INPUT_EVENT, the pointer events a control's whenToInvoke names.
public struct POINTER_INFO
{
	// TAP: press and release on the control (the default); RELEASE_OFF: pressed on the control, released off it.
	public enum INPUT_EVENT
	{
		TAP,
		RELEASE_OFF
	}
}
