/// <summary>
/// No named values are declared, so only the default 0 exists.
/// </summary>
public enum EInputKey
{
}
