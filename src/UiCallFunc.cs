using System;

/// <summary>
/// Calls mCallFunc once when it runs; the last step of a sequence uses it to report the end.
/// </summary>
[Serializable]
public class UiCallFunc : UiInstantAction
{
	public object mCallTarget;
	[NonSerialized] public Action mCallFunc;

	public static UiCallFunc Create(object callTarget)
	{
		UiCallFunc callFunc = new UiCallFunc();
		callFunc.mCallTarget = callTarget;
		return callFunc;
	}

	public override void Update(float deltaTime)
	{
		if (mCallFunc != null)
		{
			mCallFunc();
		}
	}

	public override UiFiniteTimeAction Reverse()
	{
		UiCallFunc callFunc = Create(mCallTarget);
		callFunc.mCallFunc = mCallFunc;
		return callFunc;
	}
}
