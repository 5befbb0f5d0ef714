// Stand-in for the Unity engine's objects, components, transforms and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		/// <summary>A component's name is its object's.</summary>
		public string name
		{
			get => this is Component c ? c.gameObject.name : objectName;
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		static bool dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return dead(a) || dead(b) ? dead(a) && dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Copies a whole hierarchy; its behaviours wake when the copy is active.</summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here: passing a component throws
			// InvalidCastException, whereas Unity copies the component's whole object and returns
			// the copied component.
			GameObject copy = ((GameObject)original).clone(null);
			if (copy.activeInHierarchy) Host.activate(copy);
			return copy;
		}

		public static void Destroy(Object obj) { Host.toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object obj) { (obj as GameObject ?? ((Component)obj).gameObject).transform.root.gameObject.kept = true; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The attribute does nothing in this stub, while Unity's AddComponent also adds the
		/// required components.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = add(new Transform());
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			// Deactivating sends no OnDisable here, unlike Unity, which calls OnDisable on every
			// enabled behaviour of a hierarchy that goes inactive.
			if (activeInHierarchy) Host.activate(this);
		}

		T add<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Host.behaviours.Add(b);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = add(new T());
			if (c is MonoBehaviour b) Host.activate(b);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}

		void collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.collect(found, includeInactive);
		}

		/// <summary>
		/// This matches the exact name only, while Unity's Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Host.live().FirstOrDefault(o => o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Host.live().FirstOrDefault(o => o.tag == tag); }

		internal GameObject clone(Transform parent)
		{
			GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { layer = layer, tag = tag, activeSelf = activeSelf };
			copy.transform.copyFrom(transform);
			if (parent != null) copy.transform.setParent(parent, false);
			foreach (Component c in components.Skip(1)) copy.add(c.copy());
			foreach (Transform child in transform.children) child.gameObject.clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		internal virtual Component copy()
		{
			// This is a shallow copy: fields that point into the copied hierarchy still point at
			// the original objects, whereas Unity's Instantiate remaps such references to the
			// copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = null;
			return c;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set => setParent(value, true);
		}

		internal void setParent(Transform value, bool keepWorld)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (keepWorld) { position = p; rotation = r; }
		}

		internal void copyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}

		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.copy();
			b.awoken = b.started = false;
			return b;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Call { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
	}
}
