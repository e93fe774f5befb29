/*
 * An empty component whose Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class UserReference : MonoBehaviour
{
		public virtual void Main()
		{
		}
}
