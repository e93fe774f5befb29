using System;

[Serializable]
public class ActionManager3D
{
}
