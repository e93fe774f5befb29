using System;

[Serializable]
public class PhsCollisionInput
{
}
