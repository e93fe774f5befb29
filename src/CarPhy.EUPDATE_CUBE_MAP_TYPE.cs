/*
 * Cube-map update modes: NONE and its alias E_UPDATE_CUBE_NONE are 0, DISABLE 1, RTT 2.
 */
namespace CarPhy
{
	public enum EUPDATE_CUBE_MAP_TYPE
	{
		NONE = 0,
		E_UPDATE_CUBE_NONE = NONE,
		DISABLE,
		RTT
	}
}
