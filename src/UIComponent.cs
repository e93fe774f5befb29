/*
 * An empty serializable component whose constructors and lifecycle hooks do nothing; OnValid
 * reports false, while the font subclasses report true.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UIComponent : UIComponentBase
	{
		public UIComponent()
		{
		}
		
		public UIComponent( UIComponent other )
		{
		}
	
		protected override void OnInit()
		{
		}
		
		protected override void OnInitRes()
		{
		}
		
		protected override bool OnValid()
		{
			return false;
		}
		
		protected override void OnBeforeDestroy()
		{
		}
	}
