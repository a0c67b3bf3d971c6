// Stand-in for the Unity engine (the host that loads the game's scripts; not rebuilt here):
// objects, components and Instantiate, with only the members the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>A destroyed or missing object tests false, as in if (collider).</summary>
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Copies a GameObject with its children and components. Fields are copied, and references
		/// that point into the original point at the copy's parts. The copy joins the scene and wakes.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, map);
			foreach (Object part in map.Values)
			{
				for (var type = part.GetType(); part is Component && type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						field.SetValue(part, Remap(field.GetValue(part), map));
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object part in map.Values)
			{
				Engine.Wake(part as MonoBehaviour);
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.layer = original.layer;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component part in original.components)
			{
				if (!(part is Transform))
				{
					var clone = (Component)part.MemberwiseClone();
					clone.gameObject = copy;
					copy.components.Add(clone);
					map[part] = clone;
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			var single = value as Object;
			var array = value as Object[];
			if (single != null && map.ContainsKey(single))
			{
				return map[single];
			}
			if (array == null)
			{
				return value;
			}
			array = (Object[])array.Clone();
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null && map.ContainsKey(array[i]))
				{
					array[i] = map[array[i]];
				}
			}
			return array;
		}

		/// <summary>Removes an object at once: a GameObject leaves the scene with its children, a component leaves its object.</summary>
		public static void Destroy(Object obj)
		{
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (Component part in go.components)
				{
					Engine.Call(part, "OnDisable");
					part.destroyed = true;
				}
				go.transform.parent = null;
				Engine.scene.Remove(go);
			}
			else
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.dueDestroys[obj] = Time.time + t;
		}

		public static void DestroyImmediate(Object obj)
		{
			Destroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf = true;

		/// <summary>A new object joins the running scene; the host takes its prefabs out with Engine.Prefab.</summary>
		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component part in components)
			{
				if (part is T)
				{
					return (T)part;
				}
			}
			return null;
		}

		/// <summary>Calls the named method, private too, on each script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component part in components.ToArray())
			{
				Engine.Call(part, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Collider collider
		{
			get { return gameObject.collider; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}
	}

	/// <summary>Positions are world positions: a child does not follow its parent.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}
	}
}
