using System;

[Serializable]
public class EnumHelper
{
	// The enum member named by text (any case), or the default when there is none.
	public static T StringToEnum<T>(string text, T defaultValue) where T : struct
	{
		T value;
		return Enum.TryParse<T>(text, true, out value) && Enum.IsDefined(typeof(T), value) ? value : defaultValue;
	}
}
