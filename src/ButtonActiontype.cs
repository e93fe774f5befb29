/// <summary>
/// What a button reports to its page's OnButtonClick as the type: 0 is a plain left click.
/// </summary>
public enum ButtonActiontype
{
	eButtonAction_Click = 0,
}
