using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays page animations (fade in or out, scale pop-up) over the page's alpha and scale. Each
/// animation tells its page when it begins and ends (BeginAnimation, EndAnimation) and then calls
/// the page's AnimCallBack with its name. While an animation runs, input to the pages is skipped.
/// </summary>
[Serializable]
public class UiPageAnimationManager
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
	}

	// How long a page fades in or out.
	public const float FADE_TIME = 0.3f;

	/// <summary>
	/// One running animation: a chain of steps, each easing the page's value (alpha, or the
	/// scale width and height) from one key to the next. mDependsTime false lets it run on real
	/// time, so it plays while the game is paused.
	/// </summary>
	[Serializable]
	public class AnimInfo
	{
		public string mAnimName = string.Empty;
		public bool mDependsTime = true;
		public bool mSkipOp = true;

		protected UiPage mPage;
		protected bool mIsScale;
		protected Vector2[] mKeys;
		protected float[] mTimes;
		protected EaseType[] mEases;
		protected float mPassTime;
		protected bool mFinished;

		public AnimInfo()
		{
		}

		public AnimInfo(UiPage page, string animName, bool isScale, Vector2[] keys, float[] times, EaseType[] eases)
		{
			mPage = page;
			mAnimName = animName;
			mIsScale = isScale;
			mKeys = keys;
			mTimes = times;
			mEases = eases;
		}

		public virtual UiPage GetPage()
		{
			return mPage;
		}

		public virtual bool IsSkipOp()
		{
			return mSkipOp && !mFinished;
		}

		public virtual bool IsScale()
		{
			return mIsScale;
		}

		public virtual bool IsFinished()
		{
			return mFinished;
		}

		public virtual void Tick(float deltaTime)
		{
			if (mFinished)
			{
				return;
			}
			mPassTime += deltaTime;
			float start = 0f;
			for (int i = 0; i < mTimes.Length; i++)
			{
				if (mPassTime < start + mTimes[i])
				{
					Apply(Ease(mEases[i], mKeys[i], mKeys[i + 1], (mPassTime - start) / mTimes[i]));
					return;
				}
				start += mTimes[i];
			}
			Apply(mKeys[mKeys.Length - 1]);
			mFinished = true;
		}

		public virtual void Apply(Vector2 value)
		{
			if (!mPage)
			{
				return;
			}
			if (mIsScale)
			{
				mPage.SetScaleWidth(value.x);
				mPage.SetScaleHeight(value.y);
			}
			else
			{
				mPage.SetAlpha(value.x);
			}
		}

		protected static Vector2 Ease(EaseType type, Vector2 from, Vector2 to, float t)
		{
			switch (type)
			{
			case EaseType.easeInQuad:
				return new Vector2(MathExf.EaseInQuad(from.x, to.x, t), MathExf.EaseInQuad(from.y, to.y, t));
			case EaseType.easeOutQuad:
				return new Vector2(MathExf.EaseOutQuad(from.x, to.x, t), MathExf.EaseOutQuad(from.y, to.y, t));
			}
			return new Vector2(MathExf.EaseLinear(from.x, to.x, t), MathExf.EaseLinear(from.y, to.y, t));
		}
	}

	protected List<AnimInfo> mAnimList = new List<AnimInfo>();

	public static UiPageAnimationManager Instance()
	{
		return Singleton<UiPageAnimationManager>.Instance();
	}

	public virtual AnimInfo AnimPageFadeIn(UiPage page, string animName, EaseType ease)
	{
		return Play(new AnimInfo(page, animName, false, new Vector2[] { Vector2.zero, Vector2.one }, new float[] { FADE_TIME }, new EaseType[] { ease }));
	}

	public virtual AnimInfo AnimPageFadeOut(UiPage page, string animName, EaseType ease)
	{
		return Play(new AnimInfo(page, animName, false, new Vector2[] { new Vector2(page.GetAlpha(), 0f), Vector2.zero }, new float[] { FADE_TIME }, new EaseType[] { ease }));
	}

	public virtual AnimInfo AnimPageFadeInWithOutDependsTime(UiPage page, string animName, EaseType ease)
	{
		AnimInfo info = AnimPageFadeIn(page, animName, ease);
		info.mDependsTime = false;
		return info;
	}

	/// <summary>
	/// Pops the page in two steps of time1 and time2, in pixels of growth of its size. Showing
	/// ("Show") starts shrunk by (w1, h1), overshoots grown by (w2, h2) and settles at its own size;
	/// hiding ("Hide...") swells by (w1, h1) and ends shrunk by (w2, h2).
	/// </summary>
	public virtual AnimInfo AnimScalePopup(UiPage page, string animName, EaseType ease1, EaseType ease2, int w1, int h1, int w2, int h2, float time1, float time2)
	{
		Vector2[] keys;
		if (animName.StartsWith("Hide"))
		{
			keys = new Vector2[] { Vector2.one, ScaleOf(page, w1, h1), ScaleOf(page, -w2, -h2) };
		}
		else
		{
			keys = new Vector2[] { ScaleOf(page, -w1, -h1), ScaleOf(page, w2, h2), Vector2.one };
		}
		return Play(new AnimInfo(page, animName, true, keys, new float[] { time1, time2 }, new EaseType[] { ease1, ease2 }));
	}

	/// <summary>
	/// The page pops out toward the viewer: it grows from half its size to its own size.
	/// </summary>
	public virtual AnimInfo AnimPagePopupOut(UiPage page, string animName)
	{
		return Play(new AnimInfo(page, animName, true, new Vector2[] { new Vector2(0.5f, 0.5f), Vector2.one }, new float[] { FADE_TIME }, new EaseType[] { EaseType.easeOutQuad }));
	}

	public virtual AnimInfo AnimScalePopupWithOutDependTime(UiPage page, string animName, EaseType ease1, EaseType ease2, int w1, int h1, int w2, int h2, float time1, float time2)
	{
		AnimInfo info = AnimScalePopup(page, animName, ease1, ease2, w1, h1, w2, h2, time1, time2);
		info.mDependsTime = false;
		return info;
	}

	protected virtual Vector2 ScaleOf(UiPage page, int deltaW, int deltaH)
	{
		// A page without a size of its own covers the design screen.
		float w = page.GetWidth() > 0 ? page.GetWidth() : GameParam.DEFAULT_UI_WIDTH;
		float h = page.GetHeight() > 0 ? page.GetHeight() : GameParam.DEFAULT_UI_HEIGHT;
		return new Vector2(Mathf.Max(0.01f, (w + deltaW) / w), Mathf.Max(0.01f, (h + deltaH) / h));
	}

	/// <summary>
	/// A new animation takes over the page's alpha or scale from the one running on it.
	/// </summary>
	protected virtual AnimInfo Play(AnimInfo info)
	{
		mAnimList.RemoveAll(a => a.GetPage() == info.GetPage() && a.IsScale() == info.IsScale());
		mAnimList.Add(info);
		// The page takes the first key at once.
		info.Tick(0f);
		info.GetPage().BeginAnimation(info);
		return info;
	}

	public virtual bool IsGlobalSkipEvent()
	{
		for (int i = 0; i < mAnimList.Count; i++)
		{
			if (mAnimList[i].IsSkipOp() && mAnimList[i].GetPage() && mAnimList[i].GetPage().IsVisible())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An animation that depends on game time stands still while the game is paused; the others
	/// run on real time.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		AnimInfo[] anims = mAnimList.ToArray();
		for (int i = 0; i < anims.Length; i++)
		{
			AnimInfo info = anims[i];
			if (!info.GetPage())
			{
				mAnimList.Remove(info);
				continue;
			}
			info.Tick(info.mDependsTime ? (Time.timeScale > 0f ? deltaTime : 0f) : Time.unscaledDeltaTime);
			if (info.IsFinished())
			{
				mAnimList.Remove(info);
				UiPage page = info.GetPage();
				if (!IsAnimating(page))
				{
					page.EndAnimation();
				}
				page.AnimCallBack(info);
				// A page that went away shrunk comes back at its own size.
				if (info.IsScale() && !page.IsVisible())
				{
					page.SetScaleWidth(0f);
					page.SetScaleHeight(0f);
				}
			}
		}
	}

	protected virtual bool IsAnimating(UiPage page)
	{
		for (int i = 0; i < mAnimList.Count; i++)
		{
			if (mAnimList[i].GetPage() == page)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The scene's pages are going away: their animations end with them.
	/// </summary>
	public virtual void OnBeforeSceneDestroy()
	{
		mAnimList.Clear();
	}
}
