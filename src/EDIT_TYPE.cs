/// <summary>
/// Edit kinds; Normal, fixed at 0, is the only value.
/// </summary>
public enum EDIT_TYPE
{
	Normal = 0,
}
