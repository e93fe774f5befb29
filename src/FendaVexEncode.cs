using System;

[Serializable]
public class FendaVexEncode
{
}
