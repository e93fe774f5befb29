using System;

[Serializable]
public class PrefabGenerator
{
}
