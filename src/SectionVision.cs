using System;

[Serializable]
public class SectionVision
{
}
