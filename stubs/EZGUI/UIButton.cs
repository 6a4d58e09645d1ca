// Stand-in for the EZ GUI asset: UIButton, a button whose tap calls methodToInvoke on scriptWithMethodToInvoke.
public class UIButton : EZControl
{
	public float width;
	public float height;

	// A hidden button is not drawn and takes no taps.
	public void Hide(bool tf)
	{
		hidden = tf;
	}
}
