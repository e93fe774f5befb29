/*
 * Builds a new square plane mesh spanning -1 to 1 on X and Z, raised 0.01 on Y, with UVs and two
 * triangles, then recalculates normals and bounds and optimizes it.
 */
using System;
using UnityEngine;

[Serializable]
	public class MeshCreater{
	public MeshCreater ()
	{
	}
	
	public static  Mesh CreatePlane()
	{
		Mesh mesh = null;
		if(!mesh)
		{
			mesh = new Mesh ();
			mesh.name = "Plane";
		}
		
		mesh.Clear ();
		mesh.vertices = new Vector3[] {new Vector3 (-1, 0.01f, -1), new Vector3 (1, 0.01f, -1), new Vector3 (1, 0.01f, 1), new Vector3 (-1, 0.01f, 1)};
		mesh.uv = new Vector2[] {new Vector2 (0, 0), new Vector2 (0, 1), new Vector2 (1, 1), new Vector2 (1, 0)};
		mesh.triangles = new int[] {3, 2, 0, 2, 1, 0};
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		return mesh;
	}
}
