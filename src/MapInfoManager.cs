using System;

[Serializable]
public class MapInfoManager
{
}
