using System;

[Serializable]
public class C2G_GetRaidInfo
{
}
