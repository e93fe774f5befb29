using System;

[Serializable]
public class IXMLabelCallback
{
}
