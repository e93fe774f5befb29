/// <summary>
/// UI page with one UIXMLabel control, registered in CreateChild through AddControl.
/// </summary>
[System.Serializable]
public class @UipXMLabel : UiPage
{
	public UIXMLabel mText;

	public @UipXMLabel()
	{
	}
	protected override void CreateChild()
	{
		AddControl(mText);
	}
}
