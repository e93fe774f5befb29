using System;

[Serializable]
public class InputDefine
{
}
