// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform), written from the calls that the scripts in src/ make. Host.cs runs it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object equals null and converts to false, as in the engine.
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? (object)a == b : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			Transform t = Root(original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		/// <summary>
		/// Clones the object's GameObject with its components and children, named "X(Clone)"; references
		/// inside the copied tree point at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Root(original).Copy(null, map);
			copy.name += "(Clone)";
			foreach (Object o in map.Values.ToArray())
				for (System.Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
						| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object;
						if ((object)v != null && map.ContainsKey(v))
							f.SetValue(o, map[v]);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Enter(copy);
			return map[original];
		}

		static GameObject Root(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		/// <summary>
		/// Destruction takes effect at once. A component leaves its object's list, or an object
		/// loses its parent and goes to Host.Remove, all within this call. Unity waits until the
		/// end of the current frame before destroying.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			var c = obj as Component;
			if ((object)c != null)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)obj;
			g.transform.parent = null;
			Host.Remove(g);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool self = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = Attach(new Transform());
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public GameObject gameObject { get { return this; } }

		/// <summary>Switching an object on or off calls OnEnable or OnDisable at once, its children following.</summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy)
				Host.Switch(this, !was);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			if (activeInHierarchy && c is Behaviour)
				Host.Switch(c as Behaviour, true);
			return c;
		}

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>Calls the method of that name, of any access, on each script; value goes to a method that takes one argument.</summary>
		public void SendMessage(string methodName, object value = null) { Host.Send(this, methodName, value, true); }

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag, self = self };
			copy.components.Clear();
			map[this] = copy;
			foreach (Component c in components)
			{
				var cc = (Component)c.Clone();
				cc.Fresh();
				map[c] = copy.Attach(cc);
			}
			copy.transform = (Transform)map[transform];
			copy.transform.parent = parent;
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		/// <summary>Resets what a clone must not share with its original.</summary>
		internal virtual void Fresh() { }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (gameObject.activeInHierarchy)
					Host.Switch(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Fresh() { started = false; }

		public void Invoke(string methodName, float time) { Host.Later(this, methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.Later(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => (object)i.target == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => (object)i.target == this && i.method == methodName); }

		/// <summary>Runs to the first yield now, then one step a frame while the object is on.</summary>
		public void StartCoroutine(IEnumerator routine) { Host.Step(this, routine); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform up;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the local values.</summary>
		public Transform parent
		{
			get { return up; }
			// Unity's parent setter keeps the world position, rotation and scale and recomputes
			// the local values. This stub leaves the local values as they are, so the object jumps
			// to follow the new parent.
			set
			{
				if (up)
					up.children.Remove(this);
				up = value;
				if (value)
					value.children.Add(this);
			}
		}

		internal Vector3 lossyScale { get { return up ? Vector3.Scale(up.lossyScale, localScale) : localScale; } }

		public Vector3 position
		{
			get { return up ? up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition) : localPosition; }
			set
			{
				if (!up)
				{
					localPosition = value;
					return;
				}
				Vector3 s = up.lossyScale;
				localPosition = Vector3.Scale(Quaternion.Inverse(up.rotation) * (value - up.position), new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
			}
		}

		public Quaternion rotation
		{
			get { return up ? up.rotation * localRotation : localRotation; }
			set { localRotation = up ? Quaternion.Inverse(up.rotation) * value : value; }
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }

		internal override void Fresh()
		{
			up = null;
			children = new List<Transform>();
		}
	}
}
