using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Crypto.Utilities
{
	internal sealed class StringCipher {
		private static byte[] Key;
		private static byte[] Vector;
		private ICryptoTransform encryptor, decryptor;
		private UTF8Encoding encoder;

		/// <summary>
		/// Every instance builds its transforms from the same static key and vector. Text encrypted
		/// by one instance therefore decrypts with another.
		/// </summary>
		public StringCipher() {
			RijndaelManaged rm = new RijndaelManaged();
			encryptor = rm.CreateEncryptor(Key, Vector);
			decryptor = rm.CreateDecryptor(Key, Vector);
			encoder = new UTF8Encoding();
		}

		internal string Encrypt(string inputText)
		{
			// The output is Base64, so the ciphertext can be stored as plain text.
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

		internal byte[] Transform(byte[] buffer, ICryptoTransform transform) {
			MemoryStream stream = new MemoryStream();

			// Disposing the CryptoStream writes the final padded block into the stream. It must
			// happen before ToArray, or the last block is lost.
			using (var cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
				cryptoStream.Write(buffer, 0, buffer.Length);
			return stream.ToArray();
		}
	}
}
