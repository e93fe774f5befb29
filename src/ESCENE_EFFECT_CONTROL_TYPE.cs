/// <summary>
/// Scene effect control scopes: All, SceneEffect or Weather, numbered 0 to 2.
/// </summary>
public enum ESCENE_EFFECT_CONTROL_TYPE
{
	All,
	SceneEffect,
	Weather
}
