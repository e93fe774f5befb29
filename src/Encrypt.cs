using System;
using System.Security.Cryptography;
using System.Text;

[Serializable]
public class Encrypt
{
	/// <summary>
	/// MD5 of the UTF-8 text as 32 lower-case hex digits.
	/// </summary>
	public static string ToMD5_32(string str)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(str));
		StringBuilder sb = new StringBuilder(32);
		for (int i = 0; i < hash.Length; i++)
			sb.Append(hash[i].ToString("x2"));
		return sb.ToString();
	}

	/// <summary>
	/// The 16-digit MD5 text (digits 8 to 23 of ToMD5_32) written as ASCII into dest, as far as it
	/// holds.
	/// </summary>
	public static void ToMD5_16(string str, byte[] dest)
	{
		byte[] text = Encoding.ASCII.GetBytes(ToMD5_32(str).Substring(8, 16));
		Buffer.BlockCopy(text, 0, dest, 0, Math.Min(text.Length, dest.Length));
	}
}
