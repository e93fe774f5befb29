/*
 * Describes one dialog request: texts, choice items, an opaque object handed back to button
 * callbacks, and delegates whose true result tells SystemCaller to drop its held dialog.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public delegate bool DCallSysDialogButtonDelegate(object obj);
public delegate bool DCallSysDialogSingleChoiceDelegate(string choice, object obj);
public delegate bool DCallSysDialogEditChangeDelegate(string text);

[System.Serializable]
public class CallSysDialog
{
public string mTitle;
public string mText;
public string[] mItemList;
public string mOKText;
public string mCancelText;
public string mExText;
public object mExOperatorType;
public object mObject;
public DCallSysDialogButtonDelegate mOKCallBack;
public DCallSysDialogButtonDelegate mCancelCallBack;
public DCallSysDialogSingleChoiceDelegate mSingleChoiceCallBack;
public DCallSysDialogEditChangeDelegate mEditChangeCallBack;

public @CallSysDialog()
{
	// The constructor supplies default title, message and button texts and an empty extra text;
	// every other field starts null.
	mTitle = "你好";
	mText = "坑";
	mOKText = "好的";
	mCancelText = "不是";
	mExText = string.Empty;
}
}
