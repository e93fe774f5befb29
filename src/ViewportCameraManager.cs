using System;

[Serializable]
public class ViewportCameraManager
{
}
