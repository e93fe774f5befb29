using System;

[Serializable]
public class PDArray
{
}
