// Stand-in for the Unity engine (not rebuilt here): the object model that the game's scripts use,
// Object, GameObject, Component, MonoBehaviour and Transform, with Unity's names for what they call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		/// <summary>
		/// Two different destroyed objects compare equal here, whereas Unity compares such objects
		/// by identity, so they differ.
		/// </summary>
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b) || !a && !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override string ToString () { return name; }

		/// <summary>
		/// Copies a GameObject with its children and components, points references inside the copied
		/// hierarchy at the copies, names it NAME(Clone) and puts it in the running scene.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			// Only a GameObject can be copied here: a component argument fails this cast, whereas
			// Unity's Instantiate also takes a component and returns the matching component of the
			// copy.
			GameObject copy = Copy ((GameObject)(Object)original, map);
			foreach (Object o in map.Values) {
				if (o is Component c && !(o is Transform))
					Remap (c, map);
			}
			copy.name += "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.EnterScene ();
			return (T)(Object)copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> map) {
			GameObject go = new GameObject (original.name, false) { tag = original.tag, activeSelf = original.activeSelf };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				Component c2 = c.Copy ();
				c2.gameObject = go;
				go.components.Add (c2);
				map[c] = c2;
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, map).transform.SetParent (go.transform);
			}
			return go;
		}

		static void Remap (Component c, Dictionary<Object, Object> map) {
			for (System.Type t = c.GetType (); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					if (v is Object o && map.TryGetValue (o, out Object to)) {
						f.SetValue (c, to);
					} else if (v is Object[] a) {
						var b = (Object[])a.Clone ();
						for (int i = 0; i < b.Length; i++) {
							if (!(b[i] is null) && map.TryGetValue (b[i], out Object e))
								b[i] = e;
						}
						f.SetValue (c, b);
					}
				}
			}
		}

		/// <summary>The components of type T on the active objects of the running scene.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object {
			var found = new List<T> ();
			foreach (GameObject go in PlayerLoop.scene) {
				foreach (Component c in go.components) {
					if (c is T t && go.activeInHierarchy)
						found.Add (t);
				}
			}
			return found.ToArray ();
		}

		/// <summary>Takes effect at the end of the frame, or t seconds later; null does nothing.</summary>
		public static void Destroy (Object obj, float t = 0) {
			if (!(obj is null))
				PlayerLoop.destroys.Add ((obj, PlayerLoop.time + t));
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool inScene;

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			if (inScene)
				EnterScene ();
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value) {
			// Only the flag changes here; unlike Unity, no OnEnable or OnDisable is called on the
			// object's scripts.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : class {
			if (transform is T t)
				return t;
			foreach (Component c in components) {
				if (c is T found && !c.destroyed)
					return found;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			if (inScene && c is MonoBehaviour b)
				PlayerLoop.Call (b, "Awake");
			return c;
		}

		/// <summary>Adds this object and its children to the running scene, and wakes their scripts.</summary>
		internal void EnterScene () {
			inScene = true;
			PlayerLoop.scene.Add (this);
			// Awake is called here even on an inactive object, whereas Unity waits until the
			// object first becomes active.
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour b)
					PlayerLoop.Call (b, "Awake");
			}
			foreach (Transform child in transform.children)
				child.gameObject.EnterScene ();
		}

		internal void LeaveScene () {
			inScene = false;
			PlayerLoop.scene.Remove (this);
			foreach (Transform child in transform.children)
				child.gameObject.LeaveScene ();
		}

		/// <summary>The first active object of the running scene with this name.</summary>
		public static GameObject Find (string name) {
			return PlayerLoop.scene.Find (o => o.name == name && o.activeInHierarchy && !o.destroyed);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return PlayerLoop.scene.Find (o => o.tag == tag && o.activeInHierarchy && !o.destroyed);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Copy () {
			// A shallow copy: lists and other reference fields stay shared with the original,
			// whereas Unity gives the clone its own copy of each serialized list.
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) {
			Debug.Log (message);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			PlayerLoop.invokes.Add (new PlayerLoop.Invoke { script = this, method = methodName, next = PlayerLoop.time + time, rate = repeatRate });
		}

		internal override Component Copy () {
			var c = (MonoBehaviour)base.Copy ();
			c.started = false;
			return c;
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParent (value);
				position = p;
				rotation = r;
				localScale = Vector3.Unscale (s, value is null ? Vector3.one : value.lossyScale);
			}
		}

		internal void SetParent (Transform value) {
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}

		public Vector3 position {
			get { return parent is null ? localPosition : parent.TransformPoint (localPosition); }
			set { localPosition = parent is null ? value : Vector3.Unscale (Quaternion.Inverse (parent.rotation) * (value - parent.position), parent.lossyScale); }
		}

		public Quaternion rotation {
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent is null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parent is null ? localScale : Vector3.Scale (parent.lossyScale, localScale); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>A descendant by its path of names, such as "a/b/c".</summary>
		public Transform Find (string path) {
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.Find (c => c.gameObject.name == part);
				if (t is null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}

		public Vector3 TransformPoint (Vector3 p) {
			return position + rotation * Vector3.Scale (lossyScale, p);
		}

		public Vector3 TransformDirection (Vector3 d) {
			return rotation * d;
		}

		public void Rotate (float x, float y, float z) {
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}

		public void Rotate (Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis (angle, axis);
		}

		public void Translate (float x, float y, float z) {
			position += TransformDirection (new Vector3 (x, y, z));
		}

		public void LookAt (Transform target) {
			LookAt (target.position);
		}

		public void LookAt (Vector3 point) {
			if ((point - position).magnitude > 0)
				rotation = Quaternion.LookRotation (point - position, Vector3.up);
		}
	}
}
