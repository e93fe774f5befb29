using System;

[Serializable]
public class UiEventDef
{
}
