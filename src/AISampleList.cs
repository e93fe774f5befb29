using System;

[Serializable]
public class AISampleList
{
}
