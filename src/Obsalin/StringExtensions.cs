/*
 * String helpers: RSA under a named key container, the text between two marks, and a split on
 * one separator.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Obsalin
{
	public static class StringExtensions
	{
		/// <summary>
		/// Uses OAEP with the key pair in the named key container, which is created when absent;
		/// only that container can decrypt the Base64 result.
		/// </summary>
		public static string EncryptRSA(this string text, string key)
		{
			using (var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key }))
				return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
		}

		/// <summary>
		/// Needs the same container. It throws when the text is not Base64 or was not encrypted
		/// with that key.
		/// </summary>
		public static string DecryptRSA(this string text, string key)
		{
			using (var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key }))
				return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
		}

		public static string GetBetween(this string text, string start, string end)
		{
			int i = text.IndexOf(start, StringComparison.Ordinal);
			// For ("a[bc]d", "[", "]"): i is 1 and then moves past the start mark to 2, j is 4,
			// and the result is "bc". A missing start or end gives "".
			int j = i < 0 ? -1 : text.IndexOf(end, i += start.Length, StringComparison.Ordinal);
			return j < 0 ? "" : text.Substring(i, j - i);
		}

		public static string[] Split(this string text, string separator, StringSplitOptions options)
		{
			// For example, "81,85" split on "," gives "81" and "85", and an empty text with None
			// gives one empty element.
			return text.Split(new[] { separator }, options);
		}
	}
}
