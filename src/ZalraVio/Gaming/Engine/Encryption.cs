/*
 * Hashes text as PHP's md5() does: the lowercase hex MD5 of its UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalraVio.Gaming.Engine
{
	public static class Encryption
	{
		public static string PHPMd5Sum(string text)
		{
			return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
		}
	}
}
