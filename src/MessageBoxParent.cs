/*
 * Base class for message boxes. It opens the black screen and an optional background sized by
 * BoxSize, and runs the scale-up show animations while input is locked. It closes boxes either
 * through the back button stack or directly. Subclasses override DieListener to act when Off runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageBoxParent : MonoBehaviour
{
	public enum BoxSize
	{
		None = -1,
		Long = 0,
		ThreeperTwo,
		Half,
		Short
	}

	protected GameObject Go_BackgroundImage;
	
	#region Background Image
	protected void Show(MonoBehaviour script, BoxSize bSize)
	{
		Mng_MessageBox.instance.PopupStart_BlackScreenPosition(gameObject, 0.8f, script, false);

		string Path = string.Empty;
		// None leaves Path empty, so no background is created.
		switch(bSize)
		{
		case BoxSize.Long:
			Path = "Prefabs/MessageBox/Back/BackLong";
			break;
		case BoxSize.ThreeperTwo:
			Path = "Prefabs/MessageBox/Back/BackThreeperTwo";
			break;
		case BoxSize.Half:
			Path = "Prefabs/MessageBox/Back/BackHalf";
			break;
		case BoxSize.Short:
			Path = "Prefabs/MessageBox/Back/BackShort";
			break;
		default:
			break;
		}

		// 경로입력에따라 생성시킨다.
		if(!Path.Equals(string.Empty))
		{
			Go_BackgroundImage = Instantiate(Resources.Load(Path)) as GameObject;
			if(Go_BackgroundImage != null)
			{
				Go_BackgroundImage.transform.parent = transform;
				Go_BackgroundImage.transform.localPosition = Vector3.zero;
				Go_BackgroundImage.transform.localScale = Vector3.one;
			}
		}
		
		// Input is unlocked at the end of Show; Anim_Show locks it again for the length of the
		// animation.
		UIManager.instance.UnlockInput();
	}
	#endregion
	
	#region Effects
	protected void Anim_Show()
	{
		float Duringtime = 0.5f;
		StartQuitFlag(Duringtime);
		
		Mng_UIMoving.Instance.UIMove_ScaleUp(gameObject, 0.5f, false);
	}
	
	protected void Anim_Show(Vector3 TmpPos)
	{
		float Duringtime = 0.1f;
		StartQuitFlag(Duringtime);
		
		Mng_UIMoving.Instance.UIMove_ScaleUp(gameObject, TmpPos, Duringtime);
	}
	#endregion

	#region OnClick iOS버튼처럼 눌리는 효과
	protected void PunchScaleAnim(List<GameObject> GOs)
	{
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIBtnClickMotion(GOs, CV.ClickMotion.PunchScale);
		}
	}
	#endregion
	
	#region Flag

	/// <summary>
	/// 해당 함수를 사용하면, 지정한 시간까지 입력이 불가능하다.
	/// </summary>
	/// <param name="animTime">Duringtime.</param>
	public void StartQuitFlag(float animTime)
	{
		UIManager.instance.LockInput();
		
		StartCoroutine(QuitFlag(animTime));
	}
	IEnumerator QuitFlag(float animTime)
	{
		// Adds 0.2 seconds past the animation, so Anim_Show's 0.5 keeps input locked for 0.7
		// seconds.
		yield return new WaitForSeconds(animTime + 0.2f);
		
		UIManager.instance.UnlockInput();
	}

	public void Die()
	{
		// With a back button manager, closing goes through its back click; without one, Off runs
		// directly.
		if(BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.Click_BtnBack();
		}
		else
		{
			Off();
		}
	}

	/// <summary>
	/// 아무종류의 MessageBox도 호출 되지 않아서, Update함수에 들어왔을때 Back키를 누르면 뻗는 현상이 있다.
	/// 이를 막기 위해 플래그함수를 넣어준 것.
	/// </summary>
	public void Off()
	{		
		// The subclass hook runs before the box leaves the back stack and before the black screen
		// ends.
		DieListener();
		
		if(BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.RemoveFinalStack(gameObject);
		}
		
		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.PopupEnd_BlackScreenPosition();
		}
	}
	
	public virtual void DieListener() {}
	#endregion
}
