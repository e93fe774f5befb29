// owner: engrender
// Stand-in for the Unity engine's physics: colliders, rigidbodies and collisions keep what the game
// sets; nothing is simulated, so no ray hits anything.
using System;
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None, Interpolate }
	public enum CollisionDetectionMode { Discrete }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		// World-space box around the collider's shape.
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		/// <summary>
		/// The radius is not scaled by the transform in this stub. Unity's sphere bounds grow with
		/// the object's scale.
		/// </summary>
		public override Bounds bounds { get { float r = radius * 2f; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r)); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		/// <summary>
		/// The size is neither scaled nor rotated by the transform here. Unity's bounds enclose the
		/// box as scaled and rotated.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), size);
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public override Bounds bounds => sharedMesh ? new Bounds(transform.TransformPoint(sharedMesh.bounds.center), sharedMesh.bounds.size) : base.bounds;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		// The change of velocity the force makes over one physics step (an impulse at once).
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / m * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / m; break;
				default: velocity += force; break;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Rigidbody rigidbody => collider ? collider.GetComponent<Rigidbody>() : null;
		public Transform transform => collider ? collider.transform : null;
		public GameObject gameObject => collider ? collider.gameObject : null;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
