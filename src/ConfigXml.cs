using System;

[Serializable]
public class ConfigXml
{
}
