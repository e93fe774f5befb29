using System;

[Serializable]
public class BaseXml
{
}
