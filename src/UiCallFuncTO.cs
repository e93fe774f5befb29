using System;

/// <summary>
/// Calls mCallFuncTO once when it runs, handing it the target and the parameter given at Create.
/// </summary>
[Serializable]
public class UiCallFuncTO : UiInstantAction
{
	public object mCallTarget;
	public object mParam;
	[NonSerialized] public Action<object, object> mCallFuncTO;

	public static UiCallFuncTO Create(object callTarget, object param)
	{
		UiCallFuncTO callFunc = new UiCallFuncTO();
		callFunc.mCallTarget = callTarget;
		callFunc.mParam = param;
		return callFunc;
	}

	public override void Update(float deltaTime)
	{
		if (mCallFuncTO != null)
		{
			mCallFuncTO(mCallTarget, mParam);
		}
	}

	public override UiFiniteTimeAction Reverse()
	{
		UiCallFuncTO callFunc = Create(mCallTarget, mParam);
		callFunc.mCallFuncTO = mCallFuncTO;
		return callFunc;
	}
}
