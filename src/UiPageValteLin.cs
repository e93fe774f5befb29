/*
 * Declares a serializable page type that adds nothing to its base page.
 */
using UnityEngine;
using System;

[Serializable]
public class UiPageValteLin : UiPage
{
	public UiPageValteLin()
	{
	}
		
}
/**end utf-8**/
