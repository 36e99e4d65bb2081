// Stand-in for the Unity engine, which is not in this repository and not rebuilt here:
// the objects of a scene and the frame loop, with only the members that the scripts and the host call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation is ignored in this stub, unlike Unity, which applies it to the copy.
			GameObject copy = ((GameObject) original).Copy ();
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			((GameObject) obj).SetDestroyed ();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal List<GameObject> children = new List<GameObject> ();
		internal bool destroyed;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject found in Engine.scene)
			{
				if (!found.destroyed && found.name == name)
				{
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T) component;
				}
			}
			return null;
		}

		// The object itself first, then its children, depth first.
		public T GetComponentInChildren<T> () where T : Component
		{
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < children.Count; i++)
			{
				found = children [i].GetComponentInChildren<T> ();
			}
			return found;
		}

		internal GameObject Copy ()
		{
			GameObject copy = new GameObject (name);
			copy.components.Clear ();
			foreach (Component component in components)
			{
				copy.components.Add (component.CopyTo (copy));
			}
			copy.transform = copy.GetComponent<Transform> ();
			foreach (GameObject child in children)
			{
				child.Copy ().transform.parent = copy.transform;
			}
			return copy;
		}

		internal void SetDestroyed ()
		{
			destroyed = true;
			foreach (GameObject child in children)
			{
				child.SetDestroyed ();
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

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		// A copy with the same field values, on another object.
		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component) MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale;

		public Transform parent
		{
			// This stub only adds the object to the new parent's children and never removes it
			// from an earlier parent. Unity moves the child, and this stub has no getter.
			set { value.gameObject.children.Add (gameObject); }
		}
	}

	// Not Unity's API: the part of the engine that starts a scene and runs its frames, for the host.
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject> ();

		// Objects made before this are not in the scene, as a prefab is not.
		public static void NewScene ()
		{
			scene.Clear ();
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			scene.RemoveAll (o => o.destroyed);
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject o in scene)
			{
				foreach (Component component in o.components)
				{
					if (component is MonoBehaviour)
					{
						behaviours.Add ((MonoBehaviour) component);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.gameObject.destroyed)
				{
					Call (behaviour, "Update");
				}
			}
			GameObject over = Input.mouseOver;
			if (over != null && !over.destroyed)
			{
				foreach (Component component in over.components)
				{
					if (component is MonoBehaviour)
					{
						Call ((MonoBehaviour) component, "OnMouseOver");
					}
				}
			}
		}

		// The scripts' Start, Update and OnMouseOver are private: Unity calls them by name.
		static void Call (MonoBehaviour behaviour, string method)
		{
			MethodInfo found = behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
			{
				found.Invoke (behaviour, null);
			}
		}
	}
}
