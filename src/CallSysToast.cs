/*
 * Toast request holding text, a display time in milliseconds, and a position value that
 * SystemCaller casts to EToastType.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class CallSysToast
{
public string mText;
public int mTimes;
public int mShowPos;

public @CallSysToast()
{
	mText = string.Empty;
	mTimes = 2000;
	mShowPos = 2;
}
}
