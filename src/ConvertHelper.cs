using System;

[Serializable]
public class ConvertHelper
{
}
