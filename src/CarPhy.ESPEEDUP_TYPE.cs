namespace CarPhy
{
	public enum ESPEEDUP_TYPE
	{
	}
}
