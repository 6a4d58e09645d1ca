// Stand-in for the NGUI asset: Localization, the key-to-text table of the current language, read from a language file with ByteReader.
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	static Localization mInstance;

	Language mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new Localization();
				mInstance.Load(Language.English);
			}
			return mInstance;
		}
	}

	public Language currentLanguage
	{
		get { return mLanguage; }
	}

	// The language file is a TextAsset in Resources named after the language ("English"), one
	// "key = text" line per entry. With no file every key stands for itself.
	void Load(Language language)
	{
		mLanguage = language;
		mDictionary = new Dictionary<string, string>();
		TextAsset asset = Resources.Load(language.ToString(), typeof(TextAsset)) as TextAsset;
		if (asset != null)
		{
			ByteReader reader = new ByteReader(asset);
			mDictionary = reader.ReadDictionary();
		}
	}

	/// <summary>The text for key in the current language, or the key itself when it has none.</summary>
	public string Get(string key)
	{
		if (key == null)
			return string.Empty;
		string value;
		if (mDictionary.TryGetValue(key, out value))
			return value;
		return key;
	}
}
