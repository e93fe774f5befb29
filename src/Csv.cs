using System;

[Serializable]
public class Csv
{
}
