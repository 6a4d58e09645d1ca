/*
 * A mini-SATI pickup event panel that fills its labels from the server's petEvent and runs a
 * countdown to the event's close time. Init must be called first: it picks the timer unit labels,
 * starts the countdown coroutine, and then draws the pet details. The coroutine ticks once a
 * second and stops either when the event pet has been obtained or when time runs out. When time
 * runs out, it tells any MessageBox_MiniSATIPickUp to switch the event off.
 */
using UnityEngine;
using System.Collections;

public class MB_PickupEvent : MonoBehaviour
{
    public GameObject Spine_MiniSATI;

    public SpriteText Fnt_PetNumber;                // 펫 값
    public SpriteText Fnt_PetName1;                 // 펫 이름1 (잭팟, 트리플, 점박이...)
    public SpriteText Fnt_PetName2;                 // 펫 이름2 ('잭팟', '트리플', '점박이'...)
    public SpriteText Fnt_Scale;                    // 펫 증폭값

    public PackedSprite Ps_Properties;              // 펫 속성값
    public PackedSprite Ps_Grade;                   // 펫 등급표시

    public SpriteText Fnt_Counter;                  // 펫 뽑기 카운터
    public SpriteText Fnt_Price;                    // 펫 가격

    public SpriteText Fnt_Hour;                     // Hours
    public SpriteText Fnt_Minute;                   // Minutes
    public SpriteText Fnt_Second;                   // Seconds
    public SpriteText Fnt_Timer0;                   // 시간
    public SpriteText Fnt_Timer1;                   // 분
    public SpriteText Fnt_Timer2;                   // 초

    /// <summary>
    /// SetTimer runs before Refresh, so the countdown coroutine is already started when the labels
    /// are filled.
    /// </summary>
    public void Init()
    {
        SetTimer();
        Refresh();
    }

    public void Refresh()
    {
        PetEvent petEvent = Mng_Server.Instance.petEvent;

        Mng_CharacterSetting.Instance.View_MiniSATIForType(petEvent.Type, Spine_MiniSATI);

        // The event type is shown one-based, so type 0 appears as number 1.
        Fnt_PetNumber.Text = string.Format(Localization.instance.Get("ShowNumber"), petEvent.Type + 1);
        Fnt_PetName1.Text = GameData.SetMiniSATIName(petEvent.Type);
        // Reads back the name just written to Fnt_PetName1 and wraps it in single quotes.
        Fnt_PetName2.Text = string.Format("'{0}'", Fnt_PetName1.text);
        Fnt_Scale.Text = string.Format("{0}x", petEvent.Scale);

        Ps_Properties.PlayAnim(GameData.GetPropertiesForType(petEvent.Type));
        Ps_Grade.PlayAnim(GameData.GetClassForType(petEvent.Type));

        // Shows the user's pull count against a fixed total of 10, and the price is a fixed 5.
        Fnt_Counter.Text = string.Format("{0}/{1}", GameData.userinfo.PetEventCount.get(), 10);  // 펫 뽑기 카운터
        Fnt_Price.Text = 5.ToString();                                                                        // 펫 가격
    }

    // Font Change
    public void FontChange()
    {
        Fnt_Hour.Text = Localization.instance.Get("UIHours");           // Hours
        Fnt_Minute.Text = Localization.instance.Get("UIMinutes");       // Minutes
        Fnt_Second.Text = Localization.instance.Get("UISeconds");       // Seconds
    }

    // 타임 셋팅
    private void SetTimer()
    {
        // The elapsed value is negative while the event is still open. For example, with two days
        // left it is -172800, which is at most -86400, so the labels start in day units.
        double resultTime = (GameData.GetCurrentServerTime() - Mng_Server.Instance.petEvent.CloseTime).TotalSeconds;

        if (resultTime <= -86400)       // 이벤트 닫는 타임이 하루보다 클때
        {
            Fnt_Hour.Text = Localization.instance.Get("UIDays");        // Days
            Fnt_Minute.Text = Localization.instance.Get("UIHours");     // Hours
            Fnt_Second.Text = Localization.instance.Get("UIMinutes");   // Minutes
        }
        else
        {
            Fnt_Hour.Text = Localization.instance.Get("UIHours");       // Hours
            Fnt_Minute.Text = Localization.instance.Get("UIMinutes");   // Minutes
            Fnt_Second.Text = Localization.instance.Get("UISeconds");   // Seconds
        }

        CheckRemainingEventTime();
    }

    // 남은 시간을 체크함
    private void CheckRemainingEventTime()
    {
        StartCoroutine(CheckCoroutine());
    }

    /// <summary>
    /// The FontChangeFlag lets the label switch in FontChange happen only once, on the first tick
    /// that has zero whole days left.
    /// </summary>
    private IEnumerator CheckCoroutine()
    {
        bool FontChangeFlag = true;

        while (true)
        {
            if (GameData.userinfo.GetEventPetFlag.get() > 0)        // 펫을 획득했을 경우 함수에서 벗어난다.
            {
                break;
            }
            System.TimeSpan ResultTime = Mng_Server.Instance.petEvent.CloseTime - GameData.GetCurrentServerTime();

            try
            {
                // With 1 day, 3 h and 5 min left, the labels read "1", "03", "05". With 0 days, 2
                // h, 7 min and 9 s left, they read "2", "07", "09".
                int _Days = ResultTime.Days;
                int _Hours = ResultTime.Hours;
                int _Minutes = ResultTime.Minutes;
                int _Seconds = ResultTime.Seconds;

                if (_Days > 0)
                {
                    Fnt_Timer0.Text = _Days.ToString("0");
                    Fnt_Timer1.Text = _Hours.ToString("00");
                    Fnt_Timer2.Text = _Minutes.ToString("00");
                }
                else
                {
                    if (FontChangeFlag == true)         // 1회만 진입
                    {
                        FontChangeFlag = false;
                        FontChange();                   // Font 변경
                    }
                    Fnt_Timer0.Text = _Hours.ToString("0");
                    Fnt_Timer1.Text = _Minutes.ToString("00");
                    Fnt_Timer2.Text = _Seconds.ToString("00");
                }
            }
            catch { }

            // The timer stops at zero or after the close time, and the lookup of the pickup box
            // happens only at that moment.
            if (ResultTime.TotalSeconds <= 0)
            {
                MessageBox_MiniSATIPickUp mp = GameObject.FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
                if (mp != null)
                {
                    mp.EventOff();
                }
                break;
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
