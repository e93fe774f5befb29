using System;

[Serializable]
public class GCTutorial
{
}
