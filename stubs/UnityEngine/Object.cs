// Stands in for Unity here: Object, GameObject, Component, Transform and MonoBehaviour, with only
// the members that the game's scripts call. Not Unity's code; written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The position and rotation are ignored here, so the clone keeps the original's; Unity
			// puts the clone at the given ones.
			return Instantiate(original);
		}

		// Clones a hierarchy: its own copy of every component, fresh events, references inside the
		// hierarchy pointing into the clone. The clone joins the active scene.
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here, as a component original leaves source null;
			// Unity also clones a component's object and returns the copied component.
			GameObject source = original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(c);
						if (value is UnityEventBase) {
							f.SetValue(c, Activator.CreateInstance(f.FieldType));
						} else if (value is Object o && map.TryGetValue(o, out Object mapped)) {
							f.SetValue(c, mapped);
						}
					}
				}
			}
			clone.name = source.name + "(Clone)";
			clone.Join(SceneManager.GetActiveScene());
			Engine.Awaken(clone);
			return clone as T;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name, null);
			clone.tag = source.tag;
			clone.active = source.active;
			clone.components.Clear();
			map[source] = clone;
			foreach (Component c in source.components) {
				Component copy = (Component)c.Copy();
				copy.gameObject = clone;
				if (copy is Transform tr) {
					tr.parentTransform = null;
					tr.children = new List<Transform>();
				}
				if (copy is MonoBehaviour mb) {
					mb.awoken = mb.started = false;
				}
				clone.components.Add(copy);
				map[c] = copy;
			}
			if (parent != null) {
				clone.transform.SetParent(parent, false);
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, clone.transform, map);
			}
			return clone;
		}

		// Takes effect at the end of the frame, which calls OnDestroy.
		public static void Destroy(Object obj, float t = 0f)
		{
			// The delay t is ignored: the object goes at the end of the current frame, where Unity
			// waits t seconds.
			Engine.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal Scene scene;
		internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }

		// A new object joins the active scene, as in Unity.
		public GameObject(string name) : this(name, SceneManager.GetActiveScene()) { }

		internal GameObject(string name, Scene scene)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a plain GameObject a
			// Transform.
			components.Add(new RectTransform { gameObject = this });
			Join(scene);
		}

		// An object made apart from any scene, as a prefab is.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, null);
		}

		internal void Join(Scene newScene)
		{
			scene = newScene;
			if (newScene != null) {
				newScene.roots.Add(this);
			}
		}

		public RectTransform transform { get { return (RectTransform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal Scene Scene { get { return transform.parent == null ? scene : transform.parent.gameObject.Scene; } }

		public void SetActive(bool value)
		{
			active = value;
			Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// TextMesh requires a MeshRenderer, which Unity adds with it.
			if (component is TextMesh) {
				AddComponent<MeshRenderer>();
			}
			Engine.Awaken(this);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// The object itself first, then its active children in order.
		public T[] GetComponentsInChildren<T>()
		{
			return Tree(this).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			if (!root.active) {
				yield break;
			}
			yield return root;
			foreach (Transform child in root.transform.children.ToList()) {
				foreach (GameObject g in Tree(child.gameObject)) {
					yield return g;
				}
			}
		}

		// The active objects of the loaded scene, in hierarchy order.
		internal static IEnumerable<GameObject> SceneObjects()
		{
			return SceneManager.GetActiveScene().roots.ToList().SelectMany(Tree);
		}

		public static GameObject Find(string name)
		{
			return SceneObjects().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return SceneObjects().FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return SceneObjects().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public RectTransform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }

		public int GetSiblingIndex()
		{
			return parentTransform == null ? gameObject.scene.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		/// <summary>
		/// worldPositionStays is ignored and position keeps its value either way; in Unity the flag
		/// decides whether the world or the local position is kept.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			} else if (gameObject.scene != null) {
				gameObject.scene.roots.Remove(gameObject);
			}
			gameObject.scene = null;
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			} else {
				gameObject.Join(SceneManager.GetActiveScene());
			}
			Engine.Awaken(gameObject);
		}

		public void SetSiblingIndex(int index)
		{
			if (parentTransform != null) {
				Move(parentTransform.children, this, index);
			} else if (gameObject.scene != null) {
				Move(gameObject.scene.roots, gameObject, index);
			}
		}

		static void Move<T>(List<T> list, T item, int index)
		{
			list.Remove(item);
			list.Insert(Math.Clamp(index, 0, list.Count), item);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs to the first yield at once; `yield return null` resumes on the next frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) {
				// Whatever the routine yields, it goes on at the next Engine.Step, so a
				// WaitForSeconds waits only one frame here, unlike in Unity.
				Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
			return new Coroutine();
		}

		// The scripts' lifecycle methods are private, so they are found by reflection.
		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				return;
			}
			try {
				m.Invoke(this, null);
			} catch (TargetInvocationException e) {
				// A lifecycle method's exception propagates to the caller, such as Engine.Step,
				// where Unity logs it and carries on.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
