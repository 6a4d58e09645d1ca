// Stand-in for the EZ GUI asset: UIRadioBtn, a button of a group (same parent, same radioGroup) of which one is checked.
using UnityEngine;

public class UIRadioBtn : EZControl
{
	public int radioGroup;

	private bool isChecked;
	// Shown state: 0 checked, 1 unchecked.
	private int state = 1;
	private int curAnim = -1;

	// Checking a button unchecks the others of its group.
	public bool Value
	{
		get { return isChecked; }
		set
		{
			isChecked = value;
			state = value ? 0 : 1;
			if (value)
			{
				UncheckGroup();
			}
		}
	}

	// A tap checks the button (and unchecks its group) before the method is called.
	protected override void OnTapped()
	{
		Value = true;
	}

	// Shows state s (0 checked, 1 unchecked) without changing Value.
	public void SetState(int s)
	{
		state = s;
	}

	public void PlayAnim(int index)
	{
		curAnim = index;
	}

	private void UncheckGroup()
	{
		Transform parent = transform.parent;
		if (parent == null)
		{
			return;
		}
		foreach (Transform sibling in parent)
		{
			foreach (UIRadioBtn other in sibling.GetComponents<UIRadioBtn>())
			{
				if (other != this && other.radioGroup == radioGroup && other.isChecked)
				{
					other.isChecked = false;
					other.state = 1;
				}
			}
		}
	}
}
