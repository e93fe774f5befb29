using System;

[Serializable]
public class SceneItem
{
}
