/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the 16-byte digest as lowercase
 * hexadecimal text.
 */
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 字符串的MD5校验码
/// </summary>
public class MyMD5
{
	/// <summary>
	/// UTF8字节的MD5, 32位小写十六进制
	/// </summary>
	public static string Encrypt(string str)
	{
		MD5 md5Hash = MD5.Create();
		byte[] hashBytes = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(str));
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// "x2" pads each byte to two digits, so 10 becomes "0a" and the result is always 32
			// characters long.
			stringBuilder.Append(hashBytes[i].ToString("x2"));
		}
		return stringBuilder.ToString();
	}
}
