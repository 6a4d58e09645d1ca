/// <summary>
/// Sets the SpriteText on the same GameObject to the Localization entry for key, on Start and on
/// OnEnable when the language differs from the last one applied; an empty key leaves text and
/// lastLanguage unchanged.
/// </summary>
public class UILocalize : UnityEngine.MonoBehaviour
{
    public string key;
    Language lastLanguage;

    void Start() { if (Localization.instance != null) Localize(); }
    void OnEnable() { if (lastLanguage != Localization.instance.currentLanguage) Localize(); }

    public void Localize()
    {
        if (string.IsNullOrEmpty(key))
            return;

        lastLanguage = Localization.instance.currentLanguage;

        Localization l = Localization.instance;
        string translation = (string.IsNullOrEmpty(key) ? string.Empty : l.Get(key));
        SpriteText lb = gameObject.GetComponent<SpriteText>();

        if (lb != null)
            lb.Text = translation;
    }
}
