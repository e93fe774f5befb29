using System;

[Serializable]
public class RepController
{
}
