using System;

[Serializable]
public class FendaVexConvert
{
}
