/*
 * Encrypts text to Base64 with Rijndael and decrypts it back, deriving key and IV from a key text
 * on every call. A round trip needs the same key text on both sides.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace weltedex.comm
{
	public class SymmCrypto
	{
		public enum SymmProvEnum
		{
			Rijndael
		}

		private SymmetricAlgorithm m_oCryptoService;

		public SymmCrypto(SymmProvEnum eProvider)
		{
			m_oCryptoService = new RijndaelManaged();
		}

		// The key and IV are hashes of the key text, so any text gives legal sizes.
		private ICryptoTransform GetTransform(string sKey, bool bEncrypt)
		{
			byte[] arrKey = Encoding.UTF8.GetBytes(sKey);
			// SHA-256 gives 32 bytes, a 256-bit key, and MD5 gives 16 bytes, the size of the
			// default 128-bit block that the IV must match.
			m_oCryptoService.Key = SHA256.Create().ComputeHash(arrKey);
			m_oCryptoService.IV = MD5.Create().ComputeHash(arrKey);
			return bEncrypt ? m_oCryptoService.CreateEncryptor() : m_oCryptoService.CreateDecryptor();
		}

		public string Encrypting(string sSource, string sKey)
		{
			byte[] arrIn = Encoding.UTF8.GetBytes(sSource);
			MemoryStream oStream = new MemoryStream();
			CryptoStream oCrypto = new CryptoStream(oStream, GetTransform(sKey, true), CryptoStreamMode.Write);
			oCrypto.Write(arrIn, 0, arrIn.Length);
			// Writes the padded last block; without it the output would lack its final block.
			oCrypto.FlushFinalBlock();
			return Convert.ToBase64String(oStream.ToArray());
		}

		public string Decrypting(string sSource, string sKey)
		{
			byte[] arrIn = Convert.FromBase64String(sSource);
			CryptoStream oCrypto = new CryptoStream(new MemoryStream(arrIn), GetTransform(sKey, false), CryptoStreamMode.Read);
			return new StreamReader(oCrypto, Encoding.UTF8).ReadToEnd();
		}
	}
}
