// A plain stand-in for the Unity engine, not the engine: no physics, no rendering. It holds the
// objects of the loaded level and the components that the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			GameObject.scene.Remove(obj as GameObject);
		}

		/// <summary>Keeps the object (or the component's object) when the next level loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		/// <summary>The active objects and components of the given type, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = GameObject.scene.Where(go => go.activeSelf)
				.SelectMany(go => go.components.Prepend<Object>(go)).Where(type.IsInstanceOfType).ToArray();
			Object[] result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>Adds a component; a script's Awake runs at once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake", null);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Calls the named method on each script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				script.Call(methodName, value);
		}

		/// <summary>The first active object in the level with this tag, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(go => go.activeSelf && go.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Enabled, on an active object that is still in the level.</summary>
		internal bool Live => enabled && gameObject.activeSelf && GameObject.scene.Contains(gameObject);

		/// <summary>Calls the script's own method of that name, if it has one, as the engine does.</summary>
		internal void Call(string name, object argument)
		{
			MethodInfo method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
				method.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Objects here have no parent, so this is the position.</summary>
		public Vector3 localPosition { get => position; set => position = value; }
	}

	/// <summary>Keeps what it was last given; nothing moves bodies.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 lastForce;
		public Vector3 lastTorque;

		public void AddForce(float x, float y, float z)
		{
			lastForce = new Vector3(x, y, z);
		}

		public void AddTorque(Vector3 torque)
		{
			lastTorque = torque;
		}
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>Blank placeholder art: a name only.</summary>
	public class Texture2D : Object
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine(gameObject.tag + " sound played");
		}
	}

	public class Collider : Component
	{
		/// <summary>A hit when the ray passes through the object's box, position ± localScale / 2.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float origin = ray.origin[i], direction = ray.direction[i];
				float low = transform.position[i] - transform.localScale[i] / 2, high = low + transform.localScale[i];
				if (direction == 0)
				{
					if (origin < low || origin > high)
						return false;
					continue;
				}
				float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			hitInfo.distance = near;
			return near <= far;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>Screen pixels map 1:1 onto world x and y; the ray runs along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}
}
