using System;

[Serializable]
public class CEEMoveMultiClone
{
}
