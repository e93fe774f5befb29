using System;

[Serializable]
public class Encrypt
{
}
