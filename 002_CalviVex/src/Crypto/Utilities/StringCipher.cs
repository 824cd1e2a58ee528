/*
 * Encrypts and decrypts strings and byte arrays with Rijndael, using one fixed key and IV shared
 * by every instance. Strings go from UTF-8 bytes through Transform to Base64, and back the same
 * way. Decrypt therefore accepts only text produced by Encrypt with these same key bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Crypto.Utilities
{
	internal sealed class StringCipher {
		private static byte[] Key = { 0x0F, 0x35, 0x46, 0x08, 0x27, 0xDA, 0x63, 0x32, 0xB4, 0x76, 0xF1, 0xDA, 0x18, 0x2D, 0xC9, 0x32, 0x0C, 0xD8, 0x88, 0x78, 0x05, 0x7C, 0x79, 0x7C, 0x78, 0x64, 0xC8, 0x56, 0x81, 0x0A, 0xA1, 0xD1 };
		private static byte[] Vector = { 0x6D, 0x1B, 0x38, 0x63, 0x0F, 0xDB, 0x51, 0x58, 0xE4, 0x3E, 0xB7, 0x25, 0xF0, 0xA4, 0xFD, 0x81 };
		/// <summary>
		/// Both transforms are created once per instance and reused by every call on it.
		/// </summary>
		private ICryptoTransform encryptor, decryptor;
		private UTF8Encoding encoder;

		public StringCipher() {
			RijndaelManaged rm = new RijndaelManaged();
			encryptor = rm.CreateEncryptor(Key, Vector);
			decryptor = rm.CreateDecryptor(Key, Vector);
			encoder = new UTF8Encoding();
		}

		internal string Encrypt(string inputText)
		{
			return Convert.ToBase64String(EncryptBytes(encoder.GetBytes(inputText)));
		}

		internal string Decrypt(string inputText)
		{
			return encoder.GetString(DecryptBytes(Convert.FromBase64String(inputText)));
		}

		internal byte[] EncryptBytes(byte[] buffer) {
			return Transform(buffer, encryptor);
		}

		internal byte[] DecryptBytes(byte[] buffer) {
			return Transform(buffer, decryptor);
		}

		/// <summary>
		/// The CryptoStream writes into the memory stream and is disposed before ToArray is called,
		/// because disposal flushes the final padded block; reading earlier would return incomplete
		/// output.
		/// </summary>
		internal byte[] Transform(byte[] buffer, ICryptoTransform transform) {
			MemoryStream stream = new MemoryStream();

			using (var cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
				cryptoStream.Write(buffer, 0, buffer.Length);
			return stream.ToArray();
		}
	}
}
