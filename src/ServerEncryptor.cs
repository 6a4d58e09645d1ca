using System;
using System.Text;

/// <summary>
/// Encodes the bodies sent to and read from the game server: the UTF-8 bytes of the text are
/// XORed with a fixed key (the key index runs over the whole body) and written as Base64.
/// DecryptData is the exact inverse. Empty or null text stays empty.
/// </summary>
public class ServerEncryptor
{
	static readonly byte[] Key = Encoding.ASCII.GetBytes("s3rv3r-b0dy-k3y:7f21c9e4a0");

	public string EncryptData(string data)
	{
		if (string.IsNullOrEmpty(data))
			return string.Empty;

		byte[] bytes = Encoding.UTF8.GetBytes(data);
		Xor(bytes);
		return Convert.ToBase64String(bytes);
	}

	// 잘못된 Base64 문자열이면 FormatException 이 발생한다 (호출하는 쪽에서 처리).
	public string DecryptData(string data)
	{
		if (string.IsNullOrEmpty(data))
			return string.Empty;

		byte[] bytes = Convert.FromBase64String(data.Trim());
		Xor(bytes);
		return Encoding.UTF8.GetString(bytes);
	}

	static void Xor(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)(bytes[i] ^ Key[i % Key.Length]);
		}
	}
}
