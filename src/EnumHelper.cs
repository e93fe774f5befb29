using System;

[Serializable]
public class EnumHelper
{
}
