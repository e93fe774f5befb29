/*
 * Serializable data only: a size plus textures for the two end buttons and the drag thumb in each
 * state. The drag thumb has no disabled texture. The class has no behavior.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UiScrollBarPrefab : MonoBehaviour
	{	
	
		public UiSize _Size;
		public Texture2D _LTButtonNormal;
		public Texture2D _LTButtonHover;
		public Texture2D _LTButtonPressed;
		public Texture2D _LTButtonDisable;
		public Texture2D _RBButtonNormal;
		public Texture2D _RBButtonHover;
		public Texture2D _RBButtonPressed;
		public Texture2D _RBButtonDisable;
		public Texture2D _DragButtonNormal;
		public Texture2D _DragButtonHover;
		public Texture2D _DragButtonPressed;

	}
