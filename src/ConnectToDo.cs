/*
 * Records Time.time when built and counts as valid for under 35 seconds after that, alongside two
 * CompilerGenerated.ae fields.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ConnectToDo
{
	public CompilerGenerated.ae mToDo;
	public CompilerGenerated.ae mFailToDo;
	public float mStartTime;
	
	public ConnectToDo()
	{
		mStartTime = Time.time;
	}
	
	public virtual bool IsVaild()
	{
		return Time.time - mStartTime < 35f;
	}
}
