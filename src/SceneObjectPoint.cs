using System;

[Serializable]
public class SceneObjectPoint
{
}
