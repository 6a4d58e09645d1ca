using System;
using System.Text;

/// <summary>
/// Reversible encoding of the text the game keeps in PlayerPrefs (the save, records, collections,
/// ranks, queued packets): the UTF-8 bytes are XOR'ed with a fixed key, then written as Base64.
/// IsSaveData picks the key: true for the game save (the text that also goes to the cloud
/// backup), false for the other stores. Mng_Encryption decodes the stage wave sheets with the same
/// scheme.
/// </summary>
public static class Encryptor
{
	static readonly byte[] KeyLocal = Encoding.UTF8.GetBytes("Wq7#pL2v!Rk9sD4m");
	static readonly byte[] KeySave = Encoding.UTF8.GetBytes("tG5$xN8c@Jh3bF6z");

	public static string GetEncryptString(string plainText)
	{
		return GetEncryptString(plainText, false);
	}

	public static string GetEncryptString(string plainText, bool IsSaveData)
	{
		if (string.IsNullOrEmpty(plainText))
			return string.Empty;

		byte[] bytes = Encoding.UTF8.GetBytes(plainText);
		Transform(bytes, IsSaveData ? KeySave : KeyLocal);
		return Convert.ToBase64String(bytes);
	}

	/// <summary>
	/// Text that is empty or not in this encoding gives an empty string (callers test for it with
	/// string.IsNullOrEmpty).
	/// </summary>
	public static string GetDecryptString(string encryptText)
	{
		return GetDecryptString(encryptText, false);
	}

	public static string GetDecryptString(string encryptText, bool IsSaveData)
	{
		if (string.IsNullOrEmpty(encryptText))
			return string.Empty;

		try
		{
			return Decode(encryptText, IsSaveData);
		}
		catch (FormatException)
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// The inverse of GetEncryptString; throws FormatException when the text is not Base64 or the
	/// decoded bytes are not UTF-8.
	/// </summary>
	public static string Decode(string encryptText, bool IsSaveData)
	{
		byte[] bytes = Convert.FromBase64String(encryptText.Trim());
		Transform(bytes, IsSaveData ? KeySave : KeyLocal);
		try
		{
			return new UTF8Encoding(false, true).GetString(bytes);
		}
		catch (ArgumentException)
		{
			throw new FormatException("The text is not in the encoding of Encryptor.");
		}
	}

	static void Transform(byte[] bytes, byte[] key)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)(bytes[i] ^ key[i % key.Length]);
		}
	}
}
