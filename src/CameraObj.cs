using System;

[Serializable]
public class CameraObj
{
}
