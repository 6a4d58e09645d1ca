// Stand-in for the EZ GUI asset: UIManager, the singleton that dispatches pointer input to the controls and can lock it.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private static UIManager s_Instance;

	// True while input is locked: taps on controls are ignored.
	public bool blockInput;

	// Frame of the last tap that reached a control; -2 when none.
	private int lastHitFrame = -2;

	// The scene's UIManager; one is created on first use when the scene has none.
	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
				if (s_Instance == null)
				{
					GameObject go = new GameObject("UIManager");
					s_Instance = go.AddComponent<UIManager>();
				}
			}
			return s_Instance;
		}
	}

	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
	}

	void OnDestroy()
	{
		if (ReferenceEquals(s_Instance, this))
		{
			s_Instance = null;
		}
	}

	// One unlock releases the lock however many times it was locked (callers unlock to make sure a box can be used).
	public void LockInput()
	{
		blockInput = true;
	}

	public void UnlockInput()
	{
		blockInput = false;
	}

	// True while a pointer is on a control: from a tap that reached a control until the end of the next frame.
	public bool DidAnyPointerHitUI()
	{
		return Time.frameCount <= lastHitFrame + 1;
	}

	internal void PointerHit()
	{
		lastHitFrame = Time.frameCount;
	}
}
