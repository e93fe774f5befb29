using System;

[Serializable]
public class Public_tools
{
}
