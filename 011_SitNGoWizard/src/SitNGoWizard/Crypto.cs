/*
 * Encrypts and decrypts ASCII strings with TripleDES in ECB mode with zero padding, passing the
 * ciphertext around as Base64 text. Both directions derive the same 24-byte key from the MD5 hash
 * of a fixed seed, so a string only decrypts with the seed it was encrypted with.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace SitNGoWizard
{
	internal class Crypto
	{
		private static string keySeed = @"KEY_SEED_PLACEHOLDER";
	
		public static string Encrypt(string input)
		{
			// The MD5 hex string has 32 characters, and its first 24, taken as ASCII bytes, form
			// the 192-bit key that TripleDES needs.
			string key = MD5SUM(Encoding.ASCII.GetBytes(keySeed)).Substring(0,24);

			// Leading and trailing whitespace is dropped here and does not come back on
			// decryption.
			input = input.Trim();

			ASCIIEncoding encoding = new ASCIIEncoding();
			TripleDES des = TripleDES.Create();
			des.Padding = PaddingMode.Zeros;
			des.Mode = CipherMode.ECB;
			des.Key = encoding.GetBytes(key);
			des.GenerateIV();

			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cs = new CryptoStream(memoryStream, des.CreateEncryptor(), CryptoStreamMode.Write);
			cs.Write(encoding.GetBytes(input), 0, encoding.GetByteCount(input));
			cs.FlushFinalBlock();
			byte[] encrypted = memoryStream.ToArray();
			memoryStream.Close();
			cs.Close();

			return Convert.ToBase64String(encrypted, 0, encrypted.GetLength(0)).Trim();
		}

		public static string Decrypt(string input)
		{
			string key = MD5SUM(Encoding.ASCII.GetBytes(keySeed)).Substring(0,24);

			ASCIIEncoding encoding = new ASCIIEncoding();
			TripleDES des = TripleDES.Create();
			des.Padding = PaddingMode.Zeros;
			des.Mode = CipherMode.ECB;
			des.Key = encoding.GetBytes(key);

			byte[] cipher = Convert.FromBase64String(input);
			MemoryStream memoryStream = new MemoryStream(cipher,0,cipher.Length);
			ICryptoTransform cryptoRead = des.CreateDecryptor();
			CryptoStream cs = new CryptoStream(memoryStream,cryptoRead,CryptoStreamMode.Read);
			StreamReader reader = new StreamReader(cs);

			string result = reader.ReadToEnd();
			result = result.Trim();
			// Zero padding fills the last 8-byte block with NUL bytes, so a 5-character input
			// gains 3 of them. Trim does not remove NULs, so they are stripped here, and an input
			// that itself ends in NULs loses them too.
			while(result.Length > 0 && result[result.Length-1] == 0)
			{
				result = result.Substring(0, result.Length-1);
			}
			return result;
		}

		private static string MD5SUM(byte[] FileOrText)
		{
			MD5CryptoServiceProvider MD5Calculator = new MD5CryptoServiceProvider();
			return BitConverter.ToString(MD5Calculator.ComputeHash (FileOrText)).Replace("-","").ToLower();
		}

		public Crypto()
		{
		}
	}
}
