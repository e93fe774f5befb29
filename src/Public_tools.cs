using System;

[Serializable]
public class Public_tools
{
	public class Tool_Functions
	{
		// "0AFF" to { 0x0A, 0xFF }; null when the text is empty or not hex.
		public static byte[] HexNumberToByte(string text)
		{
			return StringEx.HexNumberToByte(text);
		}
	}
}
