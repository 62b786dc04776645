// A plain stand-in for the Unity engine; time passes only by Time.Advance.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Unity delays destruction to the end of the frame; this stub acts at once, detaching the
		/// object, making it read as null and calling each OnDestroy before its children go.
		/// </summary>
		public static void Destroy(GameObject go)
		{
			if (go == null)
				return;
			go.transform.parent = null;
			go.destroyed = true;
			GameObject.all.Remove(go);
			foreach (Component component in go.components)
			{
				component.destroyed = true;
				component.Call("OnDestroy");
			}
			foreach (Transform child in go.transform)
				Destroy(child.gameObject);
		}

		public static T FindObjectOfType<T>() => GameObject.all.SelectMany(go => go.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		public string name;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			component.Call("Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new();
		Transform m_parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				m_parent?.children.Remove(this);
				m_parent = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Time.Resume(this, routine);
	}

	public record WaitForSeconds(float seconds);

	public static class Time
	{
		static float now;
		static List<(float due, MonoBehaviour owner, IEnumerator routine)> waiting = new();

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner != null && routine.MoveNext())
				waiting.Add((now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
		}

		/// <summary>
		/// Unity has no Advance: here each waiting step runs in due-time order with now set to its
		/// due time, so steps that fall due within the call run too.
		/// </summary>
		public static void Advance(float seconds)
		{
			float end = now + seconds;
			while (waiting.Count > 0 && waiting.Min(w => w.due) <= end)
			{
				var next = waiting.MinBy(w => w.due);
				waiting.Remove(next);
				now = next.due;
				Resume(next.owner, next.routine);
			}
			now = end;
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public record struct Color(float r, float g, float b)
	{
		public static Color gray => new(0.5f, 0.5f, 0.5f);
		public static Color white => new(1, 1, 1);
	}
}
