// Stand-in for the Unity engine, not the engine: scene objects, components, prefabs and their
// copies, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// Copies the object with its children and components into the scene; references inside
		/// the copied tree point to their copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = copyTree(source, copies);
			foreach (Object clone in copies.Values)
			{
				remap(clone, copies);
			}
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copies[original];
		}

		private static GameObject copyTree(GameObject source, Dictionary<Object, Object> copies)
		{
			Transform[] children = source.transform.children().ToArray();
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.prefab = false;
			copy.components = new List<Component>();
			copies[source] = copy;
			Engine.objects.Add(copy);
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				copies[component] = clone;
				copy.components.Add(clone);
				if (clone is Renderer renderer)
				{
					renderer.ownMaterial = false;
				}
				if (clone is AudioSource audio)
				{
					audio.played = new List<AudioClip>();
				}
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.started = false;
					Engine.behaviours.Add(behaviour);
				}
			}
			foreach (Transform child in children)
			{
				copyTree(child.gameObject, copies);
			}
			return copy;
		}

		private static void remap(Object clone, Dictionary<Object, Object> copies)
		{
			for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(clone);
					if (value is Object reference && copies.TryGetValue(reference, out Object copy))
					{
						field.SetValue(clone, copy);
					}
					else if (value is Object[] array)
					{
						Array remapped = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
						{
							if (array[i] != null && copies.TryGetValue(array[i], out Object item))
							{
								remapped.SetValue(item, i);
							}
						}
						field.SetValue(clone, remapped);
					}
				}
			}
		}

		/// <summary>
		/// The components of this type on the active objects of the scene.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}

		/// <summary>
		/// Marks the object, and for a GameObject its children and components, as gone.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
				}
				foreach (Transform child in gameObject.transform.children())
				{
					Destroy(child.gameObject);
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		private bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// In the scene: not destroyed and not part of a prefab.
		/// </summary>
		internal bool inScene
		{
			get { return !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.inScene); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.inScene && o.activeInHierarchy);
		}

		/// <summary>
		/// The first component whose class, or one of its base classes, has this name.
		/// </summary>
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => {
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					if (t.Name == type)
					{
						return true;
					}
				}
				return false;
			});
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent require in typeof(T).GetCustomAttributes<RequireComponent>())
			{
				if (!components.Any(c => require.type.IsInstanceOfType(c)))
				{
					typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(require.type).Invoke(this, null);
				}
			}
			T component = new T();
			component.gameObject = this;
			Serialization.fillDefaults(component);
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.behaviours.Add(behaviour);
			}
			return component;
		}

		/// <summary>
		/// Calls the method on each script of the object; as with physics messages, only an active
		/// object whose collider is enabled receives it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!inScene || !activeInHierarchy || (collider != null && !collider.enabled))
			{
				return;
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.call(behaviour, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.rigidbody; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Collider collider
		{
			get { return gameObject.collider; }
		}

		public AudioSource audio
		{
			get { return gameObject.GetComponent<AudioSource>(); }
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	/// <summary>
	/// Position and rotation are the object's own; moving a transform moves its children with it.
	/// </summary>
	public class Transform : Component
	{
		private Vector3 m_position;

		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 position
		{
			get { return m_position; }
			set
			{
				Vector3 offset = value - m_position;
				m_position = value;
				foreach (Transform child in children())
				{
					child.position += offset;
				}
			}
		}

		internal IEnumerable<Transform> children()
		{
			return Engine.objects.Where(o => o.transform.parent == this && !o.destroyed).Select(o => o.transform).ToArray();
		}

		public Transform Find(string name)
		{
			return children().FirstOrDefault(t => t.name == name);
		}

		/// <summary>
		/// Rotates by the euler angles in degrees, after the current rotation.
		/// </summary>
		public void Rotate(Vector3 eulerAngles)
		{
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	/// <summary>
	/// What a scene file holds for a new component: empty strings and arrays, and a fresh value
	/// of each serializable class, in its public fields.
	/// </summary>
	internal static class Serialization
	{
		internal static void fillDefaults(Component component)
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.GetValue(component) != null)
				{
					continue;
				}
				Type type = field.FieldType;
				if (type == typeof(string))
				{
					field.SetValue(component, string.Empty);
				}
				else if (type.IsArray)
				{
					field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (Attribute.IsDefined(type, typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
				{
					field.SetValue(component, Activator.CreateInstance(type));
				}
			}
		}
	}
}
