using System;

[Serializable]
public class SceneObjectPointReader
{
}
