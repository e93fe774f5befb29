namespace CarPhy
{
	public enum ECAR_STATE
	{
	}
}
