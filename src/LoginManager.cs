using System;

[Serializable]
public class LoginManager
{
}
