// A plain stand-in for the Unity engine: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Accepts only a GameObject here, unlike Unity, which also accepts a component.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject copy = ((GameObject)original).Clone(null);
			foreach (Component component in copy.Components())
				component.Wake();
			return copy;
		}

		/// <summary>
		/// Removes a GameObject at once and ignores anything else; Unity waits until after the
		/// current update and also destroys components.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
				gameObject.Leave();
		}

		public static Object[] FindObjectsOfType (Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject gameObject in GameObject.scene)
				foreach (Component component in gameObject.components)
					if (type.IsInstanceOfType(component))
						found.Add(component);
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}

		/// <summary>
		/// Needs a component here; Unity also accepts a GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			((Component)target).transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool inScene = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		/// <summary>
		/// Matches whole names only, whereas Unity also accepts paths with slashes.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject gameObject in scene)
				if (gameObject.name == name)
					return gameObject;
			return null;
		}

		/// <summary>
		/// Does not call Awake, which Unity runs at once for an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.owner = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) {
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		internal IEnumerable<Component> Components () {
			List<Component> found = new List<Component>();
			foreach (GameObject gameObject in scene)
				if (gameObject.transform.IsPartOf(transform))
					found.AddRange(gameObject.components);
			return found;
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			copy.transform.localScale = transform.localScale;
			for (int i = 1; i < components.Count; i++) {
				Component component = components[i].Copy();
				component.owner = copy;
				copy.components.Add(component);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal void Leave () {
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Leave();
			inScene = false;
			scene.Remove(this);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
		}

		public GUITexture guiTexture {
			get { return GetComponent<GUITexture>(); }
		}

		public GUIText guiText {
			get { return GetComponent<GUIText>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T> () where T : Component {
			return owner.GetComponent<T>();
		}

		internal Component Copy () {
			return (Component)MemberwiseClone();
		}

		internal bool awoken;

		internal void Wake () {
			if (!awoken) {
				awoken = true;
				Awaken();
			}
		}

		internal virtual void Awaken () {
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Player.Resume(new Player.Routine { owner = gameObject, body = routine });
		}

		internal override void Awaken () {
			Send("Awake");
		}

		internal void Send (string message, params object[] args) {
			System.Reflection.MethodInfo method = GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if (method == null)
				return;
			method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}
	}

	public class Transform : Component {
		Vector3 local;
		Vector3 euler;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			// Keeps the local position, so the world position moves; Unity keeps the world
			// position instead.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position {
			// Adds the parent's position but ignores its rotation and scale, unlike Unity.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localPosition {
			get { return local; }
			set { local = value; }
		}

		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = euler }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		static float Degrees (float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		internal bool IsPartOf (Transform ancestor) {
			return this == ancestor || (parentTransform != null && parentTransform.IsPartOf(ancestor));
		}

		public Transform Find (string name) {
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public void Rotate (Vector3 angles) {
			eulerAngles = euler + angles;
		}

		public void Rotate (float x, float y, float z) {
			Rotate(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			return point - position;
		}
	}
}
