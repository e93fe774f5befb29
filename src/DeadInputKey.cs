using System;

[Serializable]
public class DeadInputKey
{
}
