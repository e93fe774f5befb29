namespace CarPhy
{
	public enum EUPDATE_CUBE_MAP_TYPE
	{
	}
}
