/// <summary>
/// Decodes the stage wave sheets. NormalWaveData reads the sheet asset as Base64 of the encoded
/// text and hands that text here; the encoding is Encryptor's (XOR with the fixed key, Base64).
/// Text that is not in it throws, so NormalWaveData falls back to the sheet as plain JSON.
/// </summary>
public class Mng_Encryption
{
	private static Mng_Encryption _instance;

	public static Mng_Encryption Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Mng_Encryption();
			}
			return _instance;
		}
	}

	public string GetDecodeData(string encodeData)
	{
		return Encryptor.Decode(encodeData, false);
	}
}
