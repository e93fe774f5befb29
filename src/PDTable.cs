using System;

[Serializable]
public class PDTable
{
}
