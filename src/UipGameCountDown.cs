/*
 * Runs the 3-2-1-Go count-down before a match. BeginCountDown resets the state, shows the page and
 * plays the first sound. Tick then advances mTickTime, picks the digit from it, fades each digit
 * within its second and plays a sound on each change, while DrawPage draws the current box with
 * that fade. At three seconds Go appears and the listener from SetNotifyMatchBeginCountDown is
 * told once; at four seconds the page hides itself.
 */
using UnityEngine;

[System.Serializable]
public class UipGameCountDown : UiPage
{	
	public UiBox mCDNumber1;
	public UiBox mCDNumber2;
	public UiBox mCDNumber3;
	public UiBox mCDStart;
	public UiBox mCountDownBg;
	/// <summary>
	/// Values 3, 2 and 1 pick the digit boxes, and 0 picks Go.
	/// </summary>
	int mCurNum = 0;
	float mTickTime = 0;
	bool mBeginCount = false;
	
	/// <summary>
	/// Digit alpha, eased from 1 down to 0 across mProcessVal, the fraction of the current second
	/// that has passed.
	/// </summary>
	float mCurVal = 0;
	float mProcessVal = 0;
	
	Vector2 mScale = new Vector2(1, 1);
	Vector2 mOrigScale = new Vector2(1, 1);
	
	float mGoAlpha = 1;
	
	INotifyMatchBeginCountDown mNotify = null;
	
	virtual public void SetNotifyMatchBeginCountDown(INotifyMatchBeginCountDown notify)
	{
		mNotify = notify;
	}
	
	override protected void CreateChild()
	{
		AddControl (mCountDownBg);
		AddControl (mCDNumber1);
		AddControl (mCDNumber2);
		AddControl (mCDNumber3);
		AddControl (mCDStart);
	}
	
	override protected void Init()
	{
		mScale = new Vector2(1, 1);
		mCurNum = 0;
		mTickTime = 0;
		mBeginCount = false;
		mCurVal = 0;
		mProcessVal = 0;
	}
	
	override protected void OnShow()
	{
		mScale = new Vector2(1, 1);
	}
	
	override protected void OnHide()
	{
		// Dropping the listener on hide keeps a later count-down from calling one that was set for
		// an earlier match.
		mNotify = null;
	}

	override protected void DrawPage(UiRenderState renderState)
	{
		base.DrawPage(renderState);

		if (Event.current.type == EventType.repaint)
		{
			// Both terms reduce to X plus half the width and Y plus half the height, the centre of
			// mCDStart; for an X of 500 and a width of 200, the pivot x is 600.
			Vector2 pivotPoint = new Vector2(Screen.width - (Screen.width - mCDStart.GetX()) + mCDStart.GetWidth()/2, Screen.height - (Screen.height - mCDStart.GetY()) + mCDStart.GetHeight()/2);
			if (mCurNum == 0)
			{
				GUIUtility.ScaleAroundPivot(mScale, pivotPoint);
				mCDStart.Render(renderState);
				GUIUtility.ScaleAroundPivot(mOrigScale, pivotPoint);
			} 
		}
		
		UiBox curBox = null;
		switch (mCurNum)
		{
		case 0: curBox = mCDStart; break;
		case 1: curBox = mCDNumber1; break;
		case 2: curBox = mCDNumber2; break;
		case 3:	curBox = mCDNumber3; break;
		}
		
		
		// A box without art (no prefab texture) has nothing to draw.
		if (curBox != null && curBox.GetTexture() != null)
		{
			float orgAlpha = GUI.color.a;
			
			int x, y;
			// Digits use the per-second fade and Go uses mGoAlpha; the old alpha is put back after
			// drawing so later GUI draws are not faded.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, mCurNum != 0 ? mCurVal : mGoAlpha);
			
			x = (int)curBox.GetX();
			y = (int)curBox.GetY();
			
			
			GUI.DrawTexture(new Rect(x, y, curBox.GetTexture().width, curBox.GetTexture().height), curBox.GetTexture(), ScaleMode.StretchToFill, true, 0);
			
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, orgAlpha);
		}
		
		
	}
	
	override protected void Tick(float deltaTime)
	{
		if (!mBeginCount)
			return;
		
		mTickTime += deltaTime;
		mProcessVal += deltaTime;
		// Wraps every second, so at an mTickTime of 1.2 the fade is 0.2 of the way through the 2
		// digit.
		if(mProcessVal>1f) mProcessVal--;
		mProcessVal = Mathf.Clamp01(mProcessVal);
		mCurVal = MathExf.EaseInExpo(1.0f, 0, mProcessVal);
		
		int oldNum = mCurNum;
		
		if (mTickTime < 3f)
		{
			// For example, 0.5 seconds gives 3, 1.2 gives 2 and 2.5 gives 1.
			mCurNum = Mathf.CeilToInt(3 - mTickTime);
			if (oldNum != mCurNum)
			{
				int soundID = 0;
				switch(mCurNum)
				{
				case 2: soundID = 27; break;
				case 1: soundID = 28; break;
				}
				
				Singleton<SoundManager>.Instance().PlaySound((ESndGameSound)soundID);
			}
		}
		else if (mTickTime >= 4f)
		{
			mBeginCount = false;
			Hide();
			
			// Alpha returns to 1 after the Go fade, so the next count-down starts fully visible.
			SetAlpha(1.0f);
		}
		else if (mTickTime >= 3f)
		{
			mCurNum = 0;
			// While Go is up, each frame with a nonzero step grows the scale by 0.1 until it
			// passes 1.7 and lowers page alpha by 0.5 with a floor of 0.5, so an alpha of 1
			// becomes 0.5 and then holds there.
			if (mScale.x <= 1.7f && deltaTime != 0)
			{	
				mScale += new Vector2(0.1f, 0.1f);
				float alpha = GetAlpha();
				alpha = (alpha - 0.5f <= 0) ? 0.5f : alpha - 0.5f;
				SetAlpha(alpha);
			}
			// Called on every tick in this window, but mNotify is cleared after the first call, so
			// the listener hears only once.
			EndCountDown();
			if (oldNum != mCurNum)
				Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Begin_Go);
			
			// Falls by one per second, reaching about 0 as mTickTime nears 4.
			mGoAlpha -= deltaTime * 1.0f;
		}
		
				
		
	}
	
	virtual public void BeginCountDown()
	{
		Start();
		mCurNum = 3;
		mTickTime = 0;
		mBeginCount = true;
		mCurVal = 1.0f;
		mProcessVal = 0;
		mGoAlpha = 1;
		Show();
		Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Begin_Three);
	}
	
	virtual public bool IsBegin()
	{
		return mBeginCount;
	}
	
	virtual public void EndCountDown()
	{
		if (mNotify != null)
		{
			mNotify.OnMatchBeginCountDown();
			mNotify = null;
		}
	}
}
