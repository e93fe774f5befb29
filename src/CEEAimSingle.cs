using System;

[Serializable]
public class CEEAimSingle
{
}
