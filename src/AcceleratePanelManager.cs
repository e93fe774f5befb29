using System;

[Serializable]
public class AcceleratePanelManager
{
}
