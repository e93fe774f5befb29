using System;
using UnityEngine;

[Serializable]
public class SceneBillBoard : MonoBehaviour {

	// Update is called once per frame
	public virtual void Update ()
	{
		if(Camera.main)
		{
			// Uses the camera's up vector so the board keeps its roll aligned with the camera.
			transform.LookAt(Camera.main.transform, Camera.main.transform.up);
		}
	}
	
	public virtual void Main ()
	{
	}
}
