using System;

[Serializable]
public class ParamTable
{
}
