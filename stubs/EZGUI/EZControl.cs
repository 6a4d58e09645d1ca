// Stand-in for the EZ GUI asset: what its clickable controls share (a tap invokes methodToInvoke on scriptWithMethodToInvoke, the label, the tint).
using UnityEngine;

public abstract class EZControl : EZLabel
{
	// The script whose method a tap calls, by name, whatever its visibility.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	// A disabled control ignores taps.
	public bool controlIsEnabled = true;
	public Color color = Color.white;
	protected bool hidden;

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	// What a player's tap on the control does: unless input is locked or the control is hidden, disabled or
	// inactive, the control reacts (a toggle or radio button changes state first) and, when it invokes on TAP,
	// calls methodToInvoke on scriptWithMethodToInvoke.
	public void Tap()
	{
		if (!TakesInput())
		{
			return;
		}
		OnTapped();
		if (whenToInvoke == POINTER_INFO.INPUT_EVENT.TAP)
		{
			InvokeMethod();
		}
	}

	protected virtual void OnTapped()
	{
	}

	private bool TakesInput()
	{
		if (this == null || !gameObject.activeInHierarchy || hidden || !controlIsEnabled)
		{
			return false;
		}
		UIManager manager = UIManager.instance;
		if (manager.blockInput)
		{
			return false;
		}
		manager.PointerHit();
		return true;
	}

	private void InvokeMethod()
	{
		if (string.IsNullOrEmpty(methodToInvoke) || scriptWithMethodToInvoke == null)
		{
			return;
		}
		if (!Messages.Invoke(scriptWithMethodToInvoke, methodToInvoke, null))
		{
			Debug.Log("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
		}
	}
}
