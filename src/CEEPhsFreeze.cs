using System;

[Serializable]
public class CEEPhsFreeze
{
}
