namespace CarPhy
{
	using System;

	[Serializable]
	public class CarParam
	{
	}
}
