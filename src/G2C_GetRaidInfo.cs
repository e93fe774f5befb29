using System;

[Serializable]
public class G2C_GetRaidInfo
{
}
