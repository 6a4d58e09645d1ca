/*
 * Offers a choice between a normal and a hard level, each shown as episode-stage, and passes the
 * choice to the MessageBox_IsHardLevel on the parent object. Init stores the zero-based positions,
 * and each Select handler clears popups, switches the mode if it differs, and forwards the stored
 * position.
 */
using UnityEngine;

public class MessageBox_SelfSelectLevel : MessageBoxParent {
	//------------------
	//선언

	public SpriteText Fnt_Normal;
	public SpriteText Fnt_Hard;


	private GameObject Parent;
	/// <summary>
	/// The parent must carry a MessageBox_IsHardLevel component, because both Select methods call
	/// it without a null check.
	/// </summary>
	private SInt CurrentHardEpisode		= new SInt();
	private SInt CurrentHardStage		= new SInt();
	private SInt CurrentEpisode			= new SInt();
	private SInt CurrentStage			= new SInt();

	//------------------
	//functions

	public void Init(GameObject parentObj, int normalEpisode, int normalStage, int hardEpisode, int hardStage) {
		Parent = parentObj;

		CurrentHardEpisode.set(hardEpisode);
		CurrentHardStage.set(hardStage);
		CurrentEpisode.set(normalEpisode);
		CurrentStage.set(normalStage);

		// Stored values are zero-based and shown one-based: episode 0, stage 4 appears as "1-5".
		string normalText = string.Format("{0}-{1}", normalEpisode + 1, normalStage + 1);
		string hardText = string.Format("{0}-{1}", hardEpisode + 1, hardStage + 1);

		Fnt_Normal.Text = normalText;
		Fnt_Hard.Text = hardText;

		Show(this, BoxSize.Short);
		Anim_Show();
	}

	//------------------------------



    private void SelectNormal() {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

        PopupClear();
		MessageBox_IsHardLevel comp_LevelMsb = Parent.GetComponent<MessageBox_IsHardLevel>();

		bool ChangeState = false;

		// The mode changes only when MissionLevel is 1; ChangeState tells GoRightLevel whether
		// that happened. The 0 passed below marks the normal choice.
		if (Setting.MissionLevel == 1) {
			if( Mng_ModeUI.Instance != null )	Mng_ModeUI.Instance.SetNormal();
			
			ChangeState = true;
		}

        comp_LevelMsb.GoRightLevel(gameObject, ChangeState, 0, CurrentEpisode.get(), CurrentStage.get());
    }

    private void SelectHard() {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

        PopupClear();
		MessageBox_IsHardLevel comp_LevelMsb = Parent.GetComponent<MessageBox_IsHardLevel>(); 

		bool ChangeState = false;

		// The mode changes only when MissionLevel is 0; the 1 passed below marks the hard choice.
		if ( Setting.MissionLevel == 0 ) {
			if( Mng_ModeUI.Instance != null )	Mng_ModeUI.Instance.SetHard();

			ChangeState = true;
		}

		comp_LevelMsb.GoRightLevel(gameObject, ChangeState, 1, CurrentHardEpisode.get(), CurrentHardStage.get());
    }


	private void PopupClear() {
		// 팝업 강제 해제
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.ListPopupClear();
	
		if( Effect_Fade.Instance != null ) {
			// Fades out over 0.1 with no delay argument.
			Effect_Fade.Instance.StartFadeOut(0.1f, 0.0f);
		}
	}





	public override void DieListener() {
		if( Mng_UIMoving.Instance != null )	Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}
}
