using System;

/// <summary>
/// The coders the network packets use.
/// </summary>
[Serializable]
public class DataEncoder
{
	[NonSerialized]
	public static readonly FendaVexEncode FendaVexEncode = new FendaVexEncode();
}
