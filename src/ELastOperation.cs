/// <summary>
/// Operations: LO_None 0, LO_ClickJuniorBtn 1, LO_ClickSeniorBtn 2.
/// </summary>
public enum ELastOperation
{
	LO_None,
	LO_ClickJuniorBtn,
	LO_ClickSeniorBtn
}
