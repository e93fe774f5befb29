/*
 * A component holding a dead flag set by Kill and cleared by Reset, plus an angle-per-second
 * value; its Update is empty.
 */
using UnityEngine;
using System;

[Serializable]
public class autoRotate : MonoBehaviour {

	public bool mIsDead;
	public float anglePerSec = 0;
	
	// Update is called once per frame
	public virtual void Update () {
				
	}
	public virtual void Kill ()
	{		
		mIsDead = true;
				
	}
	public virtual void Reset ()
	{
		
		mIsDead = false;
		
	}
	
	
	private bool CheckDistance(){
		return false;
	}
}
