// Stand-in for the Unity engine (not Unity): objects, components, the frame loop and input, as the game's
// scripts use them. The host (the example) builds the scene, sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name;

		static bool Alive (Object o) {
			return o is not null && !o.destroyed;
		}

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator == (Object a, Object b) {
			return Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return base.Equals(other);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		internal Object Clone () {
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Copies the object with its components and children; references inside the copy point into
		/// the copy. The copy is active, so a prefab built inactive gives a live copy.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			var copies = new Dictionary<Object, Object>();
			var copy = original.Copy(copies);
			foreach (var clone in copies.Values) {
				for (var type = clone.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(clone) is Object value && copies.TryGetValue(value, out var mapped)) {
							field.SetValue(clone, mapped);
						}
					}
				}
			}
			copy.SetActive(true);
			return copy;
		}

		/// <summary>
		/// The object and its children leave at the end of the frame.
		/// </summary>
		public static void Destroy (GameObject obj) {
			Loop.doomed.Add(obj);
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			Attach(new Transform());
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			Loop.Wake();
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T();
			Attach(component);
			Loop.Wake();
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		void Attach (Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				int order = Loop.Order(behaviour);
				Loop.behaviours.Insert(Loop.behaviours.FindLastIndex(b => Loop.Order(b) <= order) + 1, behaviour);
			}
		}

		internal GameObject Copy (Dictionary<Object, Object> copies) {
			var copy = new GameObject(name);
			copy.active = active;
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Skip(1)) {
				var clone = (Component)component.Clone();
				if (clone is MonoBehaviour behaviour) {
					behaviour.awoken = behaviour.started = false;
				}
				copies[component] = clone;
				copy.Attach(clone);
			}
			foreach (var child in transform.children) {
				child.gameObject.Copy(copies).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		internal void Kill () {
			destroyed = true;
			foreach (var component in components) {
				component.destroyed = true;
			}
			foreach (var child in transform.children) {
				child.gameObject.Kill();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform parent, bool worldPositionStays) {
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;

		internal void Call (string message) {
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// Only the host sets these, for the next frame only.
	/// </summary>
	public static class Input {
		public static bool MouseButtonUp;
		public static KeyCode KeyDown;

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && MouseButtonUp;
		}

		public static bool GetKeyDown (KeyCode key) {
			return key != KeyCode.None && key == KeyDown;
		}
	}

	/// <summary>
	/// The frame loop, as Unity runs it: Awake when a behaviour first is active in the hierarchy, Start
	/// once before its first Update, Update while active, each by DefaultExecutionOrder and then in
	/// creation order; destroyed objects leave at the end of the frame.
	/// </summary>
	public static class Loop {
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();

		internal static int Order (MonoBehaviour behaviour) {
			var attribute = behaviour.GetType().GetCustomAttribute<DefaultExecutionOrder>();
			return attribute == null ? 0 : attribute.order;
		}

		internal static void Wake () {
			for (int i = 0; i < behaviours.Count; i++) {
				var behaviour = behaviours[i];
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) {
					behaviour.awoken = true;
					behaviour.Call("Awake");
				}
			}
		}

		/// <summary>
		/// Stand-in only: runs one frame that lasts deltaTime seconds.
		/// </summary>
		public static void RunFrame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Wake();
			for (int i = 0; i < behaviours.Count; i++) {
				var behaviour = behaviours[i];
				if (!behaviour.started && behaviour.awoken && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (var behaviour in behaviours.ToArray()) {
				if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.Call("Update");
				}
			}
			foreach (var obj in doomed) {
				obj.Kill();
				obj.transform.SetParent(null, false);
			}
			doomed.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			Input.MouseButtonUp = false;
			Input.KeyDown = KeyCode.None;
		}
	}
}
