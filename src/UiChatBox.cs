/*
 * Empty MonoBehaviour component whose virtual Main does nothing; subclasses can override it.
 */
using System;
using UnityEngine;

#region UiChatBox

[Serializable]
public class UiChatBox : MonoBehaviour 
{
    public UiChatBox()
    {
    }
	
	public virtual void Main()
	{
	}
}

#endregion
