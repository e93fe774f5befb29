// Passed to CraftBase as its PhsType, so the values are the PhsType ones.
public enum PhysicsLayerType
{
	Player = 0,
	RemotePlayer = 2
}
