// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
// Written from the game's calls, not from the engine's source. The frame, scenes, resources, input
// and preferences are in CoreFrame.cs, the device bridge in CoreDevice.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}

	/// <summary>Base of every engine object: it tests false and equals null once destroyed (or,
	/// for a component, while it was made with new and never attached).</summary>
	public class Object
	{
		static int sNextId;
		internal bool mAlive = true;
		int mId = ++sNextId;
		string mName = "";
		public HideFlags hideFlags { get; set; }

		public virtual string name { get { return mName; } set { mName = value ?? ""; } }
		public int GetInstanceID() { return mId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || !o.mAlive; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool da = Dead(a), db = Dead(b);
			return da || db ? da && db : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj ? this == obj : (o == null && Dead(this)); }
		public override int GetHashCode() { return mId; }

		internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.mId = ++sNextId; o.mAlive = true; return o; }

		public static Object Instantiate(Object original)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return Cloner.CloneGameObject(go);
			if (original is Component c)
			{
				GameObject copy = Cloner.CloneGameObject(c.gameObject);
				return copy.mComponents[c.gameObject.mComponents.IndexOf(c)];
			}
			Object o = original.ShallowCopy();
			o.name = original.name + "(Clone)";
			return o;
		}

		/// <summary>Destroyed at the end of the frame (or once t seconds have passed).</summary>
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) Scene.QueueDestroy(obj, Time.time + t); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub, which destroys whatever it is given;
		/// Unity refuses to destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!Dead(obj)) Scene.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.mKeepOnLoad = true;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Scene.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.mComponents) if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			}
			return (Object[])Typed(list, type, typeof(Object));
		}

		/// <summary>An array of the asked type where it can be one (so `as T[]` works, as in the engine).</summary>
		internal static Array Typed<T>(IEnumerable<T> items, Type type, Type baseType)
		{
			T[] all = items.ToArray();
			Array a = Array.CreateInstance(baseType.IsAssignableFrom(type) ? type : baseType, all.Length);
			Array.Copy(all, a, all.Length);
			return a;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mKeepOnLoad;
		internal bool mIsAsset;
		Transform mTransform;

		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when a tag not defined in the
		/// project is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mIsAsset = asset;
			mTransform = new Transform();
			mTransform.Attach(this);
			mComponents.Add(mTransform);
			if (!asset) Scene.Objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>The old engine's `active`: whether it is active in the scene; setting it sets its own state.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			List<GameObject> tree = new List<GameObject>();
			mTransform.Collect(tree);
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			mActiveSelf = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (tree[i].activeInHierarchy != before[i]) tree[i].OnActiveChanged(!before[i]);
			}
		}
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> tree = new List<GameObject>();
			mTransform.Collect(tree);
			for (int i = tree.Count - 1; i >= 0; i--) tree[i].SetActive(state);
		}
		void OnActiveChanged(bool nowActive)
		{
			foreach (Component c in mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.mAlive) continue;
				if (nowActive)
				{
					if (!mb.mAwoken) mb.DoAwake();
					else if (mb.enabled) Scene.Call(mb, "OnEnable");
				}
				else
				{
					mb.StopAllCoroutines();
					if (mb.enabled && mb.mAwoken) Scene.Call(mb, "OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			}
			// In this stub a type that is not a Component makes this cast throw; Unity logs an
			// error and returns null.
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) Serializer.FillDefaults(c, 0);
			c.Attach(this);
			mComponents.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (!mIsAsset) Scene.Behaviours.Add(mb);
				if (!mIsAsset && activeInHierarchy) mb.DoAwake();
			}
			return c;
		}

		/// <summary>The old engine's call by class name: a script class of the game or an engine component.</summary>
		public Component AddComponent(string className)
		{
			Type t = Type.GetType("UnityEngine." + className) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
			if (t == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
			return AddComponent(t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return (Component[])Typed(mComponents.Where(c => type.IsInstanceOfType(c)), type, typeof(Component)); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			List<GameObject> tree = new List<GameObject>();
			mTransform.Collect(tree);
			foreach (GameObject g in tree)
			{
				if (!g.activeInHierarchy) continue;
				Component c = g.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<GameObject> tree = new List<GameObject>();
			mTransform.Collect(tree);
			return (Component[])Typed(tree.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)), type, typeof(Component));
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>Calls the named method on every script of this object, as the engine's messages do.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour mb && mb.mAlive) received |= Scene.CallWith(mb, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		/// <summary>
		/// options is ignored in this stub, so nothing is logged when no script receives the
		/// message; Unity logs an error under RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			List<GameObject> tree = new List<GameObject>();
			mTransform.Collect(tree);
			foreach (GameObject g in tree) if (g.activeInHierarchy) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		/// <summary>"Name" finds any active object so named, "/Name" a root, "A/B" a path from an object A.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Scene.Objects)
			{
				if (!go.mAlive || !go.activeInHierarchy || go.name != parts[0]) continue;
				if (rooted && go.transform.parent != null) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub; Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.Objects.Where(g => g.mAlive && g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		GameObject mGameObject;
		public Component() { mAlive = false; }
		internal void Attach(GameObject go) { mGameObject = go; mAlive = true; }

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject?.transform; } }
		public override string name { get { return mGameObject != null ? mGameObject.name : base.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }

		public Renderer renderer { get { return mGameObject.renderer; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Animation animation { get { return mGameObject.animation; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Collider collider { get { return mGameObject.collider; } }
		public ParticleEmitter particleEmitter { get { return mGameObject.particleEmitter; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return mGameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return mGameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return mGameObject.GetComponentsInChildren(type, includeInactive); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { mGameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName) { mGameObject.BroadcastMessage(methodName); }
	}

	/// <summary>Position, rotation and scale relative to the parent; world values are worked out
	/// through the parents.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		internal void Collect(List<GameObject> list)
		{
			list.Add(gameObject);
			foreach (Transform c in mChildren) c.Collect(list);
		}

		public Transform parent
		{
			get { return mParent; }
			// In this stub only world position and rotation are kept when the parent changes, and
			// localScale is left as it was; Unity also adjusts localScale to keep the world scale.
			set
			{
				if (value == mParent) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = pos;
				rotation = rot;
			}
		}
		internal void DetachQuietly() { if (mParent != null) mParent.mChildren.Remove(this); mParent = null; }
		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public int GetChildCount() { return mChildren.Count; }
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }

		/// <summary>A child by name, or by a path "A/B" down the children; an empty or null path is
		/// this transform itself, as the engine's native lookup takes it.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in (name ?? "").Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.mChildren.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return mParent != null ? mParent.TransformPoint(mLocalPosition) : mLocalPosition; }
			set { mLocalPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
			set { mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mLocalPosition + mLocalRotation * Mul(mLocalScale, p);
			return mParent != null ? mParent.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(mLocalRotation) * ((mParent != null ? mParent.InverseTransformPoint(p) : p) - mLocalPosition);
			return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
		}
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void Rotate(Vector3 eulerAngles) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 axis, float angle) { mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		/// <summary>The old engine's call: the angle is in radians, about a local axis.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) { mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle * 57.29578f, axis); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.mAwoken && mAlive && gameObject.activeInHierarchy) Scene.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;
		public bool useGUILayout { get; set; } = true;

		internal void DoAwake()
		{
			mAwoken = true;
			Scene.Call(this, "Awake");
			if (mAlive && enabled && gameObject.activeInHierarchy) Scene.Call(this, "OnEnable");
		}

		/// <summary>Runs the routine at once up to its first yield, then on in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// In this stub the routine starts even on an inactive game object; Unity logs an error
			// and does not start it.
			Coroutine c = new Coroutine(this, routine);
			Scene.Coroutines.Add(c);
			c.Resume();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in Scene.Coroutines.ToArray()) if (c.mOwner == this) c.Stop(); }
	}

	/// <summary>A text or binary file under Resources.</summary>
	public class TextAsset : Object
	{
		internal byte[] mBytes = new byte[0];
		public byte[] bytes { get { return mBytes; } }
		public string text
		{
			get
			{
				int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
			}
		}
	}

	/// <summary>Fills a new script's serialized fields as the engine's serializer does: serializable
	/// classes get default instances, arrays and lists start empty.</summary>
	static class Serializer
	{
		internal static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
				}
			}
		}
		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)
				&& t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}
		static List<Type> sFilling = new List<Type>();
		/// <summary>Depth is bounded as the engine bounds it, and a class is not filled again inside itself.</summary>
		internal static void FillDefaults(object target, int depth)
		{
			if (depth > 6 || sFilling.Contains(target.GetType())) return;
			sFilling.Add(target.GetType());
			try { Fill(target, depth); } finally { sFilling.RemoveAt(sFilling.Count - 1); }
		}
		static void Fill(object target, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
					else if (IsSerializableClass(t) && !sFilling.Contains(t))
					{
						try { v = Activator.CreateInstance(t, true); } catch (Exception) { continue; }
					}
					if (v != null) f.SetValue(target, v);
				}
				if (v is Array a && a.Rank == 1 && IsSerializableClass(a.GetType().GetElementType()) && !sFilling.Contains(a.GetType().GetElementType()))
				{
					// The serializer keeps no null element of a serializable class: each gets an instance.
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(a.GetType().GetElementType(), true), i);
						FillDefaults(a.GetValue(i), depth + 1);
					}
				}
				if (v != null && IsSerializableClass(v.GetType())) FillDefaults(v, depth + 1);
			}
		}
	}

	/// <summary>Copies a game object with its children and scripts; serialized fields are copied,
	/// references inside the copied tree point to the copies.</summary>
	static class Cloner
	{
		internal static GameObject CloneGameObject(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject copy = CopyTree(original, null, map, pairs);
			copy.name = original.name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			List<GameObject> tree = new List<GameObject>();
			copy.transform.Collect(tree);
			foreach (GameObject g in tree)
				if (g.activeInHierarchy)
					foreach (Component c in g.mComponents.ToArray())
						if (c is MonoBehaviour mb && !mb.mAwoken && mb.mAlive) mb.DoAwake();
			return copy;
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.name, false);
			map[src] = g;
			map[src.transform] = g.transform;
			g.tag = src.tag;
			g.layer = src.layer;
			g.mActiveSelf = src.mActiveSelf;
			if (parent != null) { g.transform.parent = parent; }
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(g);
				g.mComponents.Add(n);
				if (n is MonoBehaviour mb) Scene.Behaviours.Add(mb);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in src.transform.mChildren) CopyTree(child.gameObject, g.transform, map, pairs);
			return g;
		}
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// A script copies its serialized fields; an engine component copies all of its state.
			bool script = src is MonoBehaviour;
			Type stop = script ? typeof(MonoBehaviour) : typeof(Component);
			for (Type t = src.GetType(); t != null && t != stop; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (script && (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
			if (script) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			Type t = v.GetType();
			if (depth > 6 || t.IsValueType || v is string || v is Object || v is Delegate) return v;
			if (v is Array a && a.Rank == 1)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			if (!IsCopied(t)) return v;
			object o = Activator.CreateInstance(t, true);
			map[v] = o;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(o, f.IsNotSerialized ? f.GetValue(v) : CopyValue(f.GetValue(v), map, depth + 1));
			return o;
		}
		static bool IsCopied(Type t) { return Serializer.IsSerializableClass(t); }
	}
}
