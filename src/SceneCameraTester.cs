/*
 * Provides a small on-screen panel for editing seven float tuning values while the game runs.
 * Until "Show" is pressed only that button is drawn; afterwards the fields stay visible, since
 * nothing in this class sets mShowUI back to false.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneCameraTester : MonoBehaviour
{
	public float mMinDistance = 3.8f;
	public float mMaxDistance = 5.6f;	
	public float mMinHeight = 0.8f;
	public float mMaxHeight = 1.6f;
	public float mScaleX = 5.0f;
	public float mScaleY = 5.0f;
	public float mScaleZ = 5.0f;
	
	public bool mShowUI = false;
	
	public virtual void OnGUI()
	{		
		if( mShowUI == true)
		{		
			mMinDistance = (float)System.Convert.ToDouble(GUILayout.TextField(mMinDistance.ToString(), 30));
			mMaxDistance = (float)System.Convert.ToDouble(GUILayout.TextField(mMaxDistance.ToString(), 30));
			mMinHeight = (float)System.Convert.ToDouble(GUILayout.TextField(mMinHeight.ToString(), 30));
			mMaxHeight = (float)System.Convert.ToDouble(GUILayout.TextField(mMaxHeight.ToString(), 30));
			mScaleX = (float)System.Convert.ToDouble(GUILayout.TextField(mScaleX.ToString(), 30));
			mScaleY = (float)System.Convert.ToDouble(GUILayout.TextField(mScaleY.ToString(), 30));
			mScaleZ = (float)System.Convert.ToDouble(GUILayout.TextField(mScaleZ.ToString(), 30));
		}
		else
		{
			if( GUILayout.Button("Show"))
				mShowUI = true;
		}	
	}
	
	public virtual void Main()
	{
	
	}
}
