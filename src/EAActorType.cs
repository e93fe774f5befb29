/// <summary>
/// Actor kinds with fixed values: Player 1, SceneObject 2; 0 is unnamed.
/// </summary>
public enum EAActorType
{
	Player = 1,
	SceneObject = 2
}
