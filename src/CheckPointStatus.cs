using System;

[Serializable]
public class CheckPointStatus
{
}
