using System;

[Serializable]
public class DataDef
{
}
