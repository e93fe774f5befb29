/*
 * Component that holds the index set by MoveItem; its trigger handler does nothing.
 */
using UnityEngine;

public class MoveItemControl : MonoBehaviour 
{
	public int mIndex = 0 ;
	public virtual void OnTriggerEnter (Collider other)
	{
	}
	public virtual void SetIndex (int index)
	{
		mIndex = index ;
	}
}
