using System;

[Serializable]
public class MonthCardManager
{
}
