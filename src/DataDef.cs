using System;

// Sizes of the per-car arrays sent to the server (one entry per car slot).
[Serializable]
public class DataDef
{
	public const int CARCNT = 9;
	public const int LOBBYCARCNT = 20;
}
