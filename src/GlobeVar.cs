using System;

[Serializable]
public class GlobeVar
{
}
