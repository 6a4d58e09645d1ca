// Stand-in for the EZ GUI asset: UIStateToggleBtn, a button that steps through its states on each tap.
public class UIStateToggleBtn : EZControl
{
	private int stateNum;
	// How many states the button has: two, or more once a higher state is shown.
	private int stateCount = 2;

	// A tap moves to the next state (back to 0 after the last) before the method is called.
	protected override void OnTapped()
	{
		SetToggleState((stateNum + 1) % stateCount);
	}

	// Shows state s without calling the method.
	public void SetToggleState(int s)
	{
		if (s < 0)
		{
			return;
		}
		if (s >= stateCount)
		{
			stateCount = s + 1;
		}
		stateNum = s;
	}

	public void SetState(int s)
	{
		SetToggleState(s);
	}
}
