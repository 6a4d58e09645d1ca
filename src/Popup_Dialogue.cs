/*
 * Drives a dialogue box that shows a speaker portrait, a localized name and a sequence of message
 * pages, advancing one page per touch. Renew activates the contents, SetImage picks the portrait,
 * name and background layout, and TextInCoroutine then pages through the text. SetImage stores
 * SkeletonAnimIndex, which the coroutine reads on the last page to play a looping tutorial
 * animation before the continue arrows appear. The coroutine and FixedUpdate share OnBlingArrow
 * and TmpDeltaTime: the coroutine resets them on each page and turns blinking on, and FixedUpdate
 * toggles the arrows every half second. Callers can poll Finished to learn when the last page has
 * been dismissed.
 */
using UnityEngine;
using System.Collections;

public class Popup_Dialogue : MonoBehaviour
{
    public GameObject GO_BlockBlack;
    public GameObject GO_Contents;

    public GameObject GO_CharacterImage;

    public Transform Tf_ImageNormal;
    public Transform Tf_ImageVeryBig;

    public GameObject PS_BackGroundVeryBig;
    public GameObject PS_BackGroundBig;
    public GameObject PS_BackGroundSmall;

    public PackedSprite PS_Character;
    public PackedSprite PS_Boss;

    public SpriteText[] Lbl_Name;
    public SpriteText[] Lbl_Message;

    public PackedSprite PS_Image;

    public SkeletonAnimation skeletonTutorial;

    public GameObject UI_Charging;
    public GameObject UI_Pet;

    public PackedSprite[] PS_Arrow;
    public bool OnWaitingTouch = false;

    /// <summary>
    /// Cleared when a coroutine run starts and set once the last page is touched, so outside code
    /// can poll it to wait for the dialogue.
    /// </summary>
    public bool Finished = false;

    /// <summary>
    /// Set by SetImage to 100 or 103 when a tutorial skeleton animation should play after the last
    /// message. A value of -1 means no animation.
    /// </summary>
    public int SkeletonAnimIndex = -1;
    //------------------------------------------------------

    bool OnBlingArrow = false;
    /// <summary>
    /// Seconds accumulated since the arrows last toggled. It is reset on each page and on each
    /// toggle, so blinking always starts from a fresh half second.
    /// </summary>
    float TmpDeltaTime = 0.0f;

    public void ShowBlock()
    {
        GO_BlockBlack.SetActive(true);
    }

    public void HideBlock()
    {
        GO_BlockBlack.SetActive(false);
    }

    public void Renew(DialogueFace dialogueFace, string[] Message, int ImageIndex,bool FinalPage)
    {
        GO_Contents.SetActive(true);

        SetImage(dialogueFace, ImageIndex);
        StartCoroutine(TextInCoroutine(Message, FinalPage));
    }

    /// <summary>
    /// Single-message overload. It wraps the string in a one-element array so that both overloads
    /// share TextInCoroutine.
    /// </summary>
    public void Renew(DialogueFace dialogueFace, string Message, int ImageIndex, bool FinalPage)
    {
        GO_Contents.SetActive(true);

        SetImage(dialogueFace, ImageIndex);
        string[] message = new string[1];
        message[0] = Message;
        StartCoroutine(TextInCoroutine(message, FinalPage));
    }

    /// <summary>
    /// Maps the face enum to a localization key and an animation index, shows the matching portrait
    /// sprite, writes the localized name to every name label, and chooses the layout from
    /// ImageIndex. A face with no case here leaves Name empty and index 0, and it takes the boss
    /// sprite path.
    /// </summary>
    void SetImage(DialogueFace dialogueFace, int ImageIndex)
    {
        gameObject.SetActive(true);

        // The six non-boss faces set this to false and are drawn by PS_Character. All boss faces
        // leave it true and are drawn by PS_Boss, with indices 0 to 20.
        bool IsCharacter = true;
        int IMGIndex = 0;
        string Name = string.Empty;

        switch (dialogueFace)
        {
            case DialogueFace.DJ0:
                Name = "UIDrK"; IMGIndex = 0; IsCharacter = false; break;
            case DialogueFace.DJ1:
                Name = "UIDrK"; IMGIndex = 1; IsCharacter = false; break;
            case DialogueFace.DJ2:
                Name = "UIDrK"; IMGIndex = 2; IsCharacter = false; break;
            case DialogueFace.Staff:
                Name = "UIStaff"; IMGIndex = 3; IsCharacter = false; break;
            case DialogueFace.SpaceMan:
                Name = "UISpaceMan"; IMGIndex = 4; IsCharacter = false; break;
            case DialogueFace.Captain:
                Name = "UICaptain"; IMGIndex = 5; IsCharacter = false; break;                
            case DialogueFace.BossApple0:
                Name = "UIApplianBoss0"; IMGIndex = 0; break;
            case DialogueFace.BossApple1:
                Name = "UIApplianBoss1"; IMGIndex = 1; break;
            case DialogueFace.BossApple2:
                Name = "UIApplianBoss2"; IMGIndex = 2; break;
            case DialogueFace.BossAppleHard0:
                Name = "UIApplianHardBoss0"; IMGIndex = 3; break;
            case DialogueFace.BossAppleHard1:
                Name = "UIApplianHardBoss1"; IMGIndex = 4; break;
            case DialogueFace.BossAppleHard2:
                Name = "UIApplianHardBoss2"; IMGIndex = 5; break;
            case DialogueFace.BossOrange0:
                Name = "UIMandarianBoss0"; IMGIndex = 6; break;
            case DialogueFace.BossOrange1:
                Name = "UIMandarianBoss1"; IMGIndex = 7; break;
            case DialogueFace.BossOrange2:
                Name = "UIMandarianBoss2"; IMGIndex = 8; break;
            case DialogueFace.BossPear0:
                Name = "UIPearBoss0"; IMGIndex = 9; break;
            case DialogueFace.BossPear1:
                Name = "UIPearBoss1"; IMGIndex = 10; break;
            case DialogueFace.BossPear2:
                Name = "UIPearBoss2"; IMGIndex = 11; break;
            case DialogueFace.BossPineapple0:
                Name = "UIPineapplianBoss0"; IMGIndex = 12; break;
            case DialogueFace.BossPineapple1:
                Name = "UIPineapplianBoss1"; IMGIndex = 13; break;
            case DialogueFace.BossPineapple2:
                Name = "UIPineapplianBoss2"; IMGIndex = 14; break;
            case DialogueFace.BossStrawberry0:
                Name = "UIStrawberrianBoss0"; IMGIndex = 15; break;
            case DialogueFace.BossStrawberry1:
                Name = "UIStrawberrianBoss1"; IMGIndex = 16; break;
            case DialogueFace.BossStrawberry2:
                Name = "UIStrawberrianBoss2"; IMGIndex = 17; break;
            case DialogueFace.BossWatermelon0:
                Name = "UIWatermelonianBoss0"; IMGIndex = 18; break;
            case DialogueFace.BossWatermelon1:
                Name = "UIWatermelonianBoss1"; IMGIndex = 19; break;
            case DialogueFace.BossWatermelon2:
                Name = "UIWatermelonianBoss2"; IMGIndex = 20; break;
        }


        //Image
        PS_Character.gameObject.SetActive(false);
        PS_Boss.gameObject.SetActive(false);

        if (IsCharacter == false)
        {
            // A portrait is shown only when the index exists in that sprite's animation list;
            // otherwise both portraits stay hidden.
            if (IMGIndex >= 0 && IMGIndex < PS_Character.animations.Length)
            {
                PS_Character.gameObject.SetActive(true);

                PS_Character.PlayAnim(IMGIndex);
            }
        }
        else
        {
            if (IMGIndex >= 0 && IMGIndex < PS_Boss.animations.Length)
            {
                PS_Boss.gameObject.SetActive(true);

                PS_Boss.PlayAnim(IMGIndex);
            }
        }

        //Name
        for (int ii = 0; ii < Lbl_Name.Length; ii++)
        {
            Lbl_Name[ii].Text = Localization.instance.Get(Name);
        }

        //ImageIndex
        SkeletonAnimIndex = -1;

        // Every optional layout piece is hidden first so that state left by a previous Renew
        // cannot show through. The branches below re-enable only what the chosen layout needs.
        UI_Charging.SetActive(false);
        UI_Pet.SetActive(false);
        skeletonTutorial.gameObject.SetActive(false);
        PS_BackGroundVeryBig.SetActive(false);
        PS_BackGroundBig.SetActive(false);
        PS_BackGroundSmall.SetActive(false);

        // ImageIndex selects the layout. A negative value gives the small background with no
        // picture. Values 0 to 99 give the big background with that frame of PS_Image. A value of
        // 100 or more gives the very big background, with the portrait moved to Tf_ImageVeryBig.
        // For example, 101 shows the charging panel, 103 defers a tutorial animation to the last
        // page, and 104 shows only the very big background.
        if (ImageIndex < 0)
        {
            PS_BackGroundSmall.SetActive(true);
            GO_CharacterImage.transform.position = Tf_ImageNormal.position;
        }
        else if (ImageIndex < 100)
        {
            PS_BackGroundBig.SetActive(true);
            GO_CharacterImage.transform.position = Tf_ImageNormal.position;
            PS_Image.gameObject.SetActive(true);
            PS_Image.PlayAnim(ImageIndex);
        }
        else
        {
            PS_BackGroundVeryBig.SetActive(true);
            GO_CharacterImage.transform.position = Tf_ImageVeryBig.position;
            switch (ImageIndex)
            {
                case 100: SkeletonAnimIndex = 100; break;
                case 101: UI_Charging.SetActive(true); break;
                case 102: UI_Pet.SetActive(true); break;
                case 103: SkeletonAnimIndex = 103; break;                
            }
        }
    }

    /// <summary>
    /// Each loop iteration shows one page on every active message label, waits for a touch and
    /// advances. After the last page it sets Finished and, if FinalPage is set, hides the whole
    /// popup. Message needs at least one entry, since the first page is read before any length
    /// check.
    /// </summary>
    IEnumerator TextInCoroutine(string[] Message, bool FinalPage)
    {
        int MessageIndex = 0;
        Finished = false;

        while(true)
        {
            //Clear Msg
            for (int ii = 0; ii < Lbl_Message.Length; ii++)
            {
                // Only labels active in the hierarchy are written, so layouts that hide some
                // labels leave them untouched.
                if (Lbl_Message[ii].gameObject.activeInHierarchy == true)
                {
                    Lbl_Message[ii].Text = string.Empty;
                }
            }
            //end

            OnBlingArrow = false;
            TmpDeltaTime = 0.0f;
            for (int ii = 0; ii < PS_Arrow.Length; ii++)
            {
                PS_Arrow[ii].gameObject.SetActive(false);
            }

            int touchCount = 0;

            for (int ii = 0; ii < Lbl_Message.Length; ii++)
            {
                if (Lbl_Message[ii].gameObject.activeInHierarchy == true)
                {
                    Lbl_Message[ii].Text = Message[MessageIndex];
                }
            }

            // After this increment, MessageIndex equals Message.Length exactly when the page just
            // shown is the last one, which is when a pending tutorial animation starts.
            MessageIndex++;
            //--------------

            if (MessageIndex >= Message.Length && SkeletonAnimIndex >= 0)
            {

                float TmpAnimTime = 0.0f;
                skeletonTutorial.state.ClearTracks();
                switch (SkeletonAnimIndex)
                {
                    case 100:
                        //튜토리얼 조이스틱 안내
                        skeletonTutorial.state.SetAnimation(0, "tuto_01", true);
                        skeletonTutorial.gameObject.SetActive(true);
                        // The animation loops, so the wait below uses the end time of one cycle.
                        // For example, a 2.5 second cycle delays the arrows by 2.5 seconds plus
                        // the fixed 0.2.
                        TmpAnimTime = skeletonTutorial.state.GetCurrent(0).EndTime;
                        break;

                    case 103:
                        //튜토리얼 센서 안내
                        skeletonTutorial.state.SetAnimation(0, "tuto_02", true);
                        skeletonTutorial.gameObject.SetActive(true);
                        TmpAnimTime = skeletonTutorial.state.GetCurrent(0).EndTime;
                        break;

                }

                // A non-positive end time, or a SkeletonAnimIndex with no case above, skips the
                // wait.
                if (TmpAnimTime > 0.0f)
                {
                    yield return new WaitForSeconds(TmpAnimTime);
                }
            }

            //NextBtn Active
            yield return new WaitForSeconds(0.2f);
            // Arrows are shown and blinking is enabled only after the 0.2 second delay; from here
            // on, FixedUpdate toggles them.
            for (int ii = 0; ii < PS_Arrow.Length; ii++)
            {
                PS_Arrow[ii].gameObject.SetActive(true);
            }
            TmpDeltaTime = 0.0f;
            OnBlingArrow = true;

            touchCount = 0;                          
            // Polls Input.touchCount once per physics step, so only touch input advances the page.
            while (true)
            {
                yield return new WaitForFixedUpdate();
                touchCount = 0;
                touchCount = Input.touchCount;
                if (touchCount > 0)
                    break;
            }
            FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPage");

            // The last page ends right on the touch, without the release wait below, so Finished
            // is set while the finger may still be down.
            if (MessageIndex >= Message.Length)
                break;

            // If the finger is still down 0.1 seconds later, the coroutine waits for release, so
            // one long press advances only one page.
            yield return new WaitForSeconds(0.1f);
            touchCount = Input.touchCount;
            if (touchCount > 0)
            {
                while (true)
                {
                    yield return new WaitForFixedUpdate();
                    touchCount = 0;
                    touchCount = Input.touchCount;
                    if (touchCount <= 0)
                        break;
                }
            }
        }

        Finished = true;

        if(FinalPage)
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Blinks the arrows while OnBlingArrow is set, inverting each arrow's active state every 0.5
    /// seconds of accumulated time. Inside FixedUpdate, Time.deltaTime is the fixed step, so with a
    /// 0.02 step the toggle happens every 25 steps.
    /// </summary>
    void FixedUpdate()
    {
        if (OnBlingArrow == true)
        {
            TmpDeltaTime += Time.deltaTime;

            if (TmpDeltaTime >= 0.5f)
            {
                TmpDeltaTime = 0.0f;
                for (int ii = 0; ii < PS_Arrow.Length; ii++)
                {
                    // activeInHierarchy is false for an arrow whose parent is hidden, so such an
                    // arrow is switched on at each toggle rather than alternating.
                    if (PS_Arrow[ii].gameObject.activeInHierarchy == true)
                    {
                        PS_Arrow[ii].gameObject.SetActive(false);
                    }
                    else
                    {
                        PS_Arrow[ii].gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
