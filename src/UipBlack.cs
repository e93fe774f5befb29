/// <summary>
/// Shows a box with the black texture, then hides itself once the summed tick deltas reach
/// mStayTime, which defaults to 2.5.
/// </summary>
[System.Serializable]
public class UipBlack : UiPage
{
	public UiBox mBox;
	//interval time
	public float mStayTime = 2.5f;

	private float mTimePass = 0;

	protected override void CreateChild()
	{
		AddControl(mBox);
		mBox.SetTexture(UiManager.Instance().GetBlackTexture());
	}

	protected override void Tick(float deltaTime)
	{
		mTimePass += deltaTime;
		if (mTimePass >= mStayTime)
			Hide();
	}
}
