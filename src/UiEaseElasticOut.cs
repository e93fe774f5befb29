using System;

[Serializable]
public class UiEaseElasticOut
{
}
