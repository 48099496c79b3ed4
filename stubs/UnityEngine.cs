// Stand-in for the Unity engine: only the members this library calls, so that it builds and runs
// outside Unity. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference gives false here; in Unity a destroyed object also gives false.
		/// </summary>
		public static implicit operator bool(Object obj) => obj is not null;
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message, Object context) => Console.WriteLine($"Warning: {message} ({context?.name})");
	}

	public static class Input
	{
		private static readonly HashSet<int> heldMouseButtons = new HashSet<int>();

		/// <summary>
		/// Set by whoever plays the host.
		/// </summary>
		public static Vector2 mouseScrollDelta { get; set; }

		public static bool GetMouseButton(int button) => heldMouseButtons.Contains(button);

		/// <summary>
		/// Unity has no such method, since its mouse buttons come from the hardware; here a test
		/// holds and releases them.
		/// </summary>
		public static void SetMouseButton(int button, bool held)
		{
			if (held)
				heldMouseButtons.Add(button);
			else
				heldMouseButtons.Remove(button);
		}
	}
}
