/*
 * One-button message popup: Init unlocks UI input and shows the text. Closing plays the click
 * sound, asks Mng_MessageBoxStack for its next popup, then destroys this box.
 */
using UnityEngine;

public class MessageBox_Yes : MessageBoxParent
{
    public SpriteText Fnt_Message;

    public void Init(string message)
    {
        UIManager.instance.UnlockInput();
        Fnt_Message.Text = message;
        Show(this, MessageBoxParent.BoxSize.Short);
    }

    

    public override void DieListener()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        if (Mng_MessageBoxStack.Instance != null)
        {
            Mng_MessageBoxStack.Instance.ShowNextPopup(true);
        }
        Destroy(gameObject);
    }           
}
