/*
 * Four speed-up kinds, numbered 0 to 3, in the CarPhy namespace.
 */
namespace CarPhy
{
	public enum ESPEEDUP_TYPE
	{
		Speed_Up,
		Scene_Speed_Up,
		Small_Jet,
		Collision_Speed_Up
	}
}
