using System;

/// <summary>
/// Jumps to a page from another one (an activity's link, say), so that going back returns to
/// the page it came from.
/// </summary>
[Serializable]
public class PageNavigator
{
	public static PageNavigator Instance()
	{
		return Singleton<PageNavigator>.Instance();
	}

	public virtual UiPage GoToPage(Type fromPage, Type toPage)
	{
		return Singleton<UiManager>.Instance().ShowNextPage(fromPage, toPage);
	}
}
