using System;

[Serializable]
public class PrivilegeManager
{
}
