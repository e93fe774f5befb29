using System;

[Serializable]
public class AISampleInfo
{
}
