/*
 * Frees unreferenced loaded assets each time this component is enabled.
 */
using UnityEngine;

public class EmptySceneScript : MonoBehaviour 
{
	public void OnEnable()
	{
		Resources.UnloadUnusedAssets();
	}
}
