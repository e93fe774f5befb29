using System;
using UnityEngine;

/// <summary>
/// Tyre marks: a ring of at most maxMarks sections, each joined to the section it follows into a
/// quad of markWidth, rebuilt into this object's mesh after marks were added. AddSkidMark returns
/// the index to pass back for the next section of the same chain (-1 starts a chain).
/// </summary>
[Serializable]
public class Skidmarks : MonoBehaviour
{
	[Serializable]
	public class MarkSection
	{
		public Vector3 pos;
		public Vector3 normal;
		public Vector3 posl;
		public Vector3 posr;
		public float intensity;
		public int lastIndex = -1;
	}

	public int maxMarks = 256;
	public float markWidth = 0.275f;
	public float groundOffset = 0.02f;
	public float minDistance = 0.1f;

	protected MarkSection[] mSkidmarks;
	protected int mMarkIndex;
	protected bool mUpdated;
	protected bool mStopped;

	public virtual int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		if (mSkidmarks == null)
		{
			mSkidmarks = new MarkSection[maxMarks];
			for (int i = 0; i < maxMarks; ++i) mSkidmarks[i] = new MarkSection();
		}
		// After NotifyStop the next mark starts a new chain whatever index it is given.
		if (mStopped) lastIndex = -1;
		mStopped = false;

		Vector3 markPos = pos + normal * groundOffset;
		MarkSection last = lastIndex != -1 ? mSkidmarks[lastIndex % maxMarks] : null;
		Vector3 side = Vector3.zero;
		if (last != null)
		{
			Vector3 dir = markPos - last.pos;
			// Too close to the previous section: the chain keeps the previous one.
			if (dir.sqrMagnitude < minDistance * minDistance) return lastIndex;
			side = Vector3.Cross(dir, normal).normalized * (markWidth * 0.5f);
			if (last.lastIndex == -1)
			{
				last.posl = last.pos + side;
				last.posr = last.pos - side;
			}
		}
		MarkSection cur = mSkidmarks[mMarkIndex % maxMarks];
		cur.pos = markPos;
		cur.normal = normal;
		cur.intensity = Mathf.Clamp01(intensity);
		cur.lastIndex = lastIndex;
		cur.posl = markPos + side;
		cur.posr = markPos - side;
		mUpdated = true;
		return mMarkIndex++;
	}

	public virtual void NotifyStop()
	{
		mStopped = true;
	}

	public virtual void LateUpdate()
	{
		if (!mUpdated) return;
		mUpdated = false;
		MeshFilter filter = GetComponent<MeshFilter>();
		if (!filter) return;

		Vector3[] vertices = new Vector3[maxMarks * 4];
		Vector3[] normals = new Vector3[maxMarks * 4];
		Color[] colors = new Color[maxMarks * 4];
		int[] triangles = new int[maxMarks * 6];
		int quads = 0;
		for (int i = 0; i < maxMarks; ++i)
		{
			MarkSection cur = mSkidmarks[i];
			// A section whose previous one was already overwritten in the ring draws nothing.
			if (cur.lastIndex == -1 || mMarkIndex - cur.lastIndex > maxMarks) continue;
			MarkSection last = mSkidmarks[cur.lastIndex % maxMarks];
			int v = quads * 4;
			vertices[v] = last.posl; vertices[v + 1] = last.posr; vertices[v + 2] = cur.posl; vertices[v + 3] = cur.posr;
			normals[v] = last.normal; normals[v + 1] = last.normal; normals[v + 2] = cur.normal; normals[v + 3] = cur.normal;
			colors[v] = colors[v + 1] = new Color(0, 0, 0, last.intensity);
			colors[v + 2] = colors[v + 3] = new Color(0, 0, 0, cur.intensity);
			int t = quads * 6;
			triangles[t] = v; triangles[t + 1] = v + 2; triangles[t + 2] = v + 1;
			triangles[t + 3] = v + 2; triangles[t + 4] = v + 3; triangles[t + 5] = v + 1;
			++quads;
		}
		Mesh mesh = filter.mesh;
		if (!mesh) filter.mesh = mesh = new Mesh();
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}
}
