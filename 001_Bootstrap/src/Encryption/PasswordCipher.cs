/*
 * Encrypts and decrypts strings with AES keys derived from a password through PBKDF2
 * (Rfc2898DeriveBytes), and also encodes text to and from Base64. The salt is fixed at
 * construction from a loaded string, so both sides must use the same salt and password. Encrypt
 * writes a 4-byte IV length, the IV, then the ciphertext, and returns it all as Base64. Decrypt
 * reads that same layout back through ReadByteArray. Every framework call goes through a small
 * static wrapper that takes and returns object and casts inside it, so each wrapper throws
 * InvalidCastException if handed the wrong type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Encryption
{
	internal class PasswordCipher
	{
		/// <summary>
		/// Holds a byte[] built in the constructor; reads in Encrypt and Decrypt cast it back.
		/// </summary>
		private object salt;

		/// <summary>
		/// Holds the caller's string and may be null or empty; Encrypt and Decrypt reject that
		/// before deriving a key.
		/// </summary>
		private object password;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PasswordCipher(string password)
		{
			EnsureInitialized();
			// ASCII bytes of the loaded string, computed once per instance and shared by every
			// Encrypt and Decrypt call on it.
			salt = GetBytes(GetAsciiEncoding(), LoadString(28));
			this.password = password;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Encrypt(string plainText)
		{
			if (IsNullOrEmpty(plainText))
			{
				throw new ArgumentNullException((string)LoadString(60));
			}
			if (IsNullOrEmpty(password))
			{
				throw new ArgumentNullException((string)LoadString(94));
			}
			string text = null;
			RijndaelManaged rijndaelManaged = null;
			try
			{
				Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes((string)password, (byte[])salt);
				rijndaelManaged = new RijndaelManaged();
				// KeySize is in bits, so the default 256-bit Rijndael key asks PBKDF2 for 256 / 8
				// = 32 bytes.
				SetKey(rijndaelManaged, DeriveKeyBytes(deriveBytes, GetKeySize(rijndaelManaged) / 8));
				// The IV read here is the one the algorithm generates randomly on first access,
				// and that same IV is written into the header below.
				ICryptoTransform transform = (ICryptoTransform)CreateEncryptor(rijndaelManaged, GetKey(rijndaelManaged), GetIV(rijndaelManaged));
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
				try
				{
					// Header layout with the default 128-bit block: 4 length bytes in the
					// machine's byte order, then 16 IV bytes, so the ciphertext starts at offset
					// 20.
					WriteBytes(memoryStream, ToBytes(((Array)GetIV(rijndaelManaged)).Length), 0, 4);
					WriteBytes(memoryStream, GetIV(rijndaelManaged), 0, ((Array)GetIV(rijndaelManaged)).Length);
					CryptoStream cryptoStream = new CryptoStream((System.IO.Stream)memoryStream, transform, CryptoStreamMode.Write);
					try
					{
						System.IO.StreamWriter streamWriter = new System.IO.StreamWriter((System.IO.Stream)cryptoStream);
						try
						{
							// StreamWriter encodes with UTF-8 by default, so non-ASCII plaintext
							// survives the round trip.
							WriteText(streamWriter, plainText);
						}
						finally
						{
							if (streamWriter != null)
							{
								DisposeObject(streamWriter);
							}
						}
					}
					finally
					{
						if (cryptoStream != null)
						{
							DisposeObject(cryptoStream);
						}
					}
					// ToArray runs only after the writer and crypto stream are disposed, because
					// that flushes the final padded block; MemoryStream.ToArray still works on a
					// closed stream.
					text = (string)ToBase64(ToByteArray(memoryStream));
				}
				finally
				{
					if (memoryStream != null)
					{
						DisposeObject(memoryStream);
					}
				}
				return text;
			}
			finally
			{
				if (rijndaelManaged != null)
				{
					// Clearing the algorithm in the outer finally runs on both success and
					// exception.
					ClearAlgorithm(rijndaelManaged);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Decrypt(string cipherText)
		{
			if (IsNullOrEmpty(cipherText))
			{
				throw new ArgumentNullException((string)LoadString(122));
			}
			if (IsNullOrEmpty(password))
			{
				throw new ArgumentNullException((string)LoadString(94));
			}
			RijndaelManaged rijndaelManaged = null;
			string result = null;
			try
			{
				Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes((string)password, (byte[])salt);
				// Invalid Base64 throws FormatException here, before any key work is done.
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream((byte[])FromBase64(cipherText));
				try
				{
					rijndaelManaged = new RijndaelManaged();
					// Derived the same way as in Encrypt, so a matching password and salt give the
					// same 32-byte key.
					SetKey(rijndaelManaged, DeriveKeyBytes(deriveBytes, GetKeySize(rijndaelManaged) / 8));
					// Consumes the length prefix and IV, leaving the stream positioned at the
					// first ciphertext byte for the crypto stream.
					SetIV(rijndaelManaged, ReadByteArray(memoryStream));
					ICryptoTransform transform = (ICryptoTransform)CreateDecryptor(rijndaelManaged, GetKey(rijndaelManaged), GetIV(rijndaelManaged));
					CryptoStream cryptoStream = new CryptoStream((System.IO.Stream)memoryStream, transform, CryptoStreamMode.Read);
					try
					{
						System.IO.StreamReader streamReader = new System.IO.StreamReader((System.IO.Stream)cryptoStream);
						try
						{
							result = (string)ReadText(streamReader);
						}
						finally
						{
							if (streamReader != null)
							{
								DisposeObject(streamReader);
							}
						}
					}
					finally
					{
						if (cryptoStream != null)
						{
							DisposeObject(cryptoStream);
						}
					}
				}
				finally
				{
					if (memoryStream != null)
					{
						DisposeObject(memoryStream);
					}
				}
				return result;
			}
			finally
			{
				if (rijndaelManaged != null)
				{
					ClearAlgorithm(rijndaelManaged);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] ReadByteArray(System.IO.Stream stream)
		{
			byte[] rawLength = new byte[4];
			// Fewer than 4 readable bytes, as with a too-short input, fails here.
			if (ReadBytes(stream, rawLength, 0, rawLength.Length) != rawLength.Length)
			{
				throw new SystemException((string)LoadString(152));
			}
			int length = ToInt32(rawLength, 0);
			// The length is rejected if negative or larger than the remaining bytes; for example,
			// a length of 16 with 40 bytes left passes, while 50 fails.
			if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
			{
				throw new SystemException((string)LoadString(260));
			}
			byte[] buffer = new byte[length];
			// A short read also fails, since Stream.Read may return fewer bytes than asked.
			if (ReadBytes(stream, buffer, 0, buffer.Length) != buffer.Length)
			{
				throw new SystemException((string)LoadString(260));
			}
			return buffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string EncodeText(string text)
		{
			// Whitespace-only input gives an empty string, while a null input throws
			// NullReferenceException from Trim because the check sits outside the try.
			if (AreEqual(TrimText(text), ""))
			{
				return "";
			}
			// ASCII encoding replaces each non-ASCII character with '?', so that information is
			// lost before Base64.
			byte[] bytes = (byte[])GetBytes(GetAsciiEncoding(), text);
			try
			{
				return (string)ToBase64(bytes);
			}
			catch (Exception)
			{
				return "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string DecodeText(string text)
		{
			if (AreEqual(TrimText(text), ""))
			{
				return "";
			}
			try
			{
				byte[] bytes = (byte[])FromBase64(text);
				return (string)GetText(GetAsciiEncoding(), bytes);
			}
			catch (Exception)
			{
				// Malformed Base64 yields an empty string instead of an exception.
				return "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			// Runs the bootstrap hook before the constructor does anything else.
			Bootstrap.Initializer.Touch();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAsciiEncoding()
		{
			return Encoding.ASCII;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LoadString(int id)
		{
			return StringProtection.StringDecoder.Decode(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBytes(object encoding, object text)
		{
			return ((Encoding)encoding).GetBytes((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmpty(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetKeySize(object algorithm)
		{
			return ((SymmetricAlgorithm)algorithm).KeySize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DeriveKeyBytes(object deriveBytes, int count)
		{
			return ((DeriveBytes)deriveBytes).GetBytes(count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetKey(object algorithm, object key)
		{
			((SymmetricAlgorithm)algorithm).Key = (byte[])key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetKey(object algorithm)
		{
			return ((SymmetricAlgorithm)algorithm).Key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetIV(object algorithm)
		{
			return ((SymmetricAlgorithm)algorithm).IV;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateEncryptor(object algorithm, object key, object iv)
		{
			return ((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBytes(int value)
		{
			// Uses machine byte order; ToInt32 reads it back the same way, so both ends need the
			// same endianness.
			return BitConverter.GetBytes(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteBytes(object stream, object buffer, int offset, int count)
		{
			((System.IO.Stream)stream).Write((byte[])buffer, offset, count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteText(object writer, object text)
		{
			((System.IO.TextWriter)writer).Write((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((System.IDisposable)disposable).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToByteArray(object stream)
		{
			return ((System.IO.MemoryStream)stream).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64(object bytes)
		{
			return Convert.ToBase64String((byte[])bytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearAlgorithm(object algorithm)
		{
			((SymmetricAlgorithm)algorithm).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FromBase64(object text)
		{
			return Convert.FromBase64String((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetIV(object algorithm, object iv)
		{
			((SymmetricAlgorithm)algorithm).IV = (byte[])iv;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDecryptor(object algorithm, object key, object iv)
		{
			return ((SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key, (byte[])iv);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadText(object reader)
		{
			return ((System.IO.TextReader)reader).ReadToEnd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ReadBytes(object stream, object buffer, int offset, int count)
		{
			return ((System.IO.Stream)stream).Read((byte[])buffer, offset, count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ToInt32(object bytes, int startIndex)
		{
			return BitConverter.ToInt32((byte[])bytes, startIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimText(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreEqual(object left, object right)
		{
			// Plain ordinal string equality, true when both sides are null.
			return (string)left == (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetText(object encoding, object bytes)
		{
			return ((Encoding)encoding).GetString((byte[])bytes);
		}
	}
}
