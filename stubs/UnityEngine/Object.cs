// Stands in for the Unity engine: objects, components and transforms, with Unity's null rule for
// destroyed objects and Instantiate cloning a whole hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object already counts as null here, but the test harness reports whether it is
	/// running through IsRunning.
	/// </summary>
	public class Object
	{
		internal bool mbDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mbDestroyed;
			bool bNull = (object)b == null || b.mbDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform root = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			root.position = position;
			root.rotation = rotation;
			return clone;
		}

		// Clones the hierarchy with every component; a field that points inside it points at the clone.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			// Every instance field of each cloned component is copied, private and non-serialized
			// ones included. Unity's Instantiate copies only serialized fields and leaves the
			// others as a fresh instance has them.
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			EngineStandIn.Wake(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, mbActive = source.mbActive };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.mComponents.Skip(1))
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.mChildren)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o))
				return map[o];
			Array array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++)
				copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null)
				EngineStandIn.mDestroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mbActive = true, mbPrefab;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string pName)
		{
			name = pName;
			transform = (Transform)Attach(new Transform());
			EngineStandIn.mObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return mbActive; } }
		public bool activeInHierarchy { get { return mbActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return mbActive; } set { SetActive(value); } }

		internal bool InPrefab { get { return mbPrefab || (transform.parent != null && transform.parent.gameObject.InPrefab); } }
		internal bool IsRunning { get { return !mbDestroyed && activeInHierarchy && !InPrefab; } }

		public void SetActive(bool value)
		{
			mbActive = value;
			EngineStandIn.Wake(this);
		}

		public T GetComponent<T>() where T : Component
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = (T)Attach(new T());
			EngineStandIn.Wake(this);
			return component;
		}

		internal Component Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			return c;
		}

		public static GameObject Find(string pName)
		{
			return EngineStandIn.mObjects.FirstOrDefault(g => g.name == pName && g.IsRunning);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mbAwake, mbStarted;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public bool active { get { return mGameObject.active; } set { mGameObject.active = value; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it calls no OnEnable or OnDisable. Unity's enabled
		/// property calls them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the local values, unlike Unity's SetParent.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
			}
		}

		internal N.Matrix4x4 World
		{
			get
			{
				N.Matrix4x4 local = N.Matrix4x4.CreateScale(localScale.Num) * N.Matrix4x4.CreateFromQuaternion(localRotation.Num) * N.Matrix4x4.CreateTranslation(localPosition.Num);
				return mParent == null ? local : local * mParent.World;
			}
		}

		public Vector3 position
		{
			get { return new Vector3(World.Translation); }
			set
			{
				N.Matrix4x4 inverse = N.Matrix4x4.Identity;
				if (mParent != null) N.Matrix4x4.Invert(mParent.World, out inverse);
				localPosition = new Vector3(N.Vector3.Transform(value.Num, inverse));
			}
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : mParent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
			else
				rotation = Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;
		}

		// Turns the forward axis to the point, keeping the world up.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			float yaw = (float)Math.Atan2(d.x, d.z);
			rotation = Quaternion.Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public IEnumerator GetEnumerator()
		{
			return mChildren.ToList().GetEnumerator();
		}
	}
}
