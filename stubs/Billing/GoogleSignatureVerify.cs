// Stand-in for the IAP receipt-signature helper (GoogleSignatureVerify): a real SHA1withRSA check of a Google Play receipt against the base64 public key the code passes.
using System;
using System.Security.Cryptography;
using System.Text;

public class GoogleSignatureVerify
{
	// X.509 SubjectPublicKeyInfo bytes, or null when the key given is not base64.
	private readonly byte[] publicKey;

	public GoogleSignatureVerify(string base64PublicKey)
	{
		publicKey = DecodeBase64(base64PublicKey);
	}

	public bool Verify(string signedData, string base64Signature)
	{
		byte[] signature = DecodeBase64(base64Signature);
		if (publicKey == null || signature == null || signedData == null)
		{
			return false;
		}

		using (RSA rsa = RSA.Create())
		{
			try
			{
				int bytesRead;
				rsa.ImportSubjectPublicKeyInfo(publicKey, out bytesRead);
			}
			catch (CryptographicException)
			{
				return false;
			}
			return rsa.VerifyData(Encoding.UTF8.GetBytes(signedData), signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
		}
	}

	private static byte[] DecodeBase64(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		try
		{
			return Convert.FromBase64String(text);
		}
		catch (FormatException)
		{
			return null;
		}
	}
}
