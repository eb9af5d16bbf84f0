// A plain stand-in for the Unity engine: only the members that the game and the example call. It
// renders nothing and has no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero => new Vector2();
		public Vector2(float _x, float _y) { x = _x; y = _y; }
		public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
	}

	public class GameObject
	{
		// The live objects, in the order they were made.
		public static readonly List<GameObject> All = new List<GameObject>();

		public string name;
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> m_Components = new List<Component>();

		public GameObject(string _name)
		{
			name = _name;
			transform = AddComponent<Transform>();
			All.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			m_Components.Add(component);
			return component;
		}

		public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Only sets the flag, unlike Unity, where deactivating also hides the children and stops
		/// their Update.
		/// </summary>
		public void SetActive(bool _active) { activeSelf = _active; }

		public void SendMessage(string _method)
		{
			// A method that no component has is skipped silently, unlike Unity's default, which
			// logs an error when there is no receiver.
			foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>())
				behaviour.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;
		Transform m_Parent;
		readonly List<Transform> m_Children = new List<Transform>();

		public void Rotate(float _x, float _y, float _z) { eulerAngles = new Vector3(eulerAngles.x + _x, eulerAngles.y + _y, eulerAngles.z + _z); }

		public void SetParent(Transform _parent)
		{
			m_Parent?.m_Children.Remove(this);
			m_Parent = _parent;
			m_Parent?.m_Children.Add(this);
		}

		public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		// Null is let pass.
		public static void Destroy(GameObject _obj)
		{
			// Removal happens at once, unlike Unity, which destroys objects only after the current
			// Update loop.
			if (_obj == null)
				return;
			foreach (Transform child in _obj.transform)
				Destroy(child.gameObject);
			_obj.transform.SetParent(null);
			GameObject.All.Remove(_obj);
		}
	}

	public class Sprite
	{
		public string name;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class PolygonCollider2D : Component
	{
	}

	// Reads PNG files from the Resources folder beside the program; a sprite is named after its file.
	public static class Resources
	{
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		static T Read<T>(string _file) where T : Sprite, new() => new T { name = Path.GetFileNameWithoutExtension(_file) };

		public static T Load<T>(string _path) where T : Sprite, new()
		{
			string file = Path.Combine(Root, _path + ".png");
			return File.Exists(file) ? Read<T>(file) : null;
		}

		public static T[] LoadAll<T>(string _folder) where T : Sprite, new()
		{
			return Directory.GetFiles(Path.Combine(Root, _folder), "*.png", SearchOption.AllDirectories).Order().Select(Read<T>).ToArray();
		}
	}

	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		public static int Range(int _min, int _max) => s_Random.Next(_min, _max);

		/// <summary>
		/// The maximum is never returned, unlike Unity's float Range, which includes it.
		/// </summary>
		public static float Range(float _min, float _max) => _min + (float)s_Random.NextDouble() * (_max - _min);
	}

	// The host sets the mouse for each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool leftButtonDown;

		public static bool GetMouseButtonDown(int _button) => _button == 0 && leftButtonDown;
	}

	// A perspective camera looking along +z, with a field of view of 60 degrees over 600 pixels.
	public class Camera : Component
	{
		const float pixelWidth = 800f, pixelHeight = 600f;

		/// <summary>
		/// Takes the first object with a Camera, unlike Unity, which looks for the camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => GameObject.All.Select(_obj => _obj.GetComponent<Camera>()).FirstOrDefault(_cam => _cam != null);

		float UnitsPerPixel(float _depth) => 2f * _depth * MathF.Tan(MathF.PI / 6f) / pixelHeight;

		public Vector3 ScreenToWorldPoint(Vector3 _screen)
		{
			float units = UnitsPerPixel(_screen.z);
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (_screen.x - pixelWidth / 2f) * units, eye.y + (_screen.y - pixelHeight / 2f) * units, eye.z + _screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 _world)
		{
			Vector3 eye = transform.position;
			float units = UnitsPerPixel(_world.z - eye.z);
			return new Vector3(pixelWidth / 2f + (_world.x - eye.x) / units, pixelHeight / 2f + (_world.y - eye.y) / units, _world.z - eye.z);
		}
	}

	public struct RaycastHit2D
	{
		public PolygonCollider2D collider;

		public static implicit operator bool(RaycastHit2D _hit) => _hit.collider != null;
	}

	public static class Physics2D
	{
		// The point test of a zero direction: the collider that holds the point, nearest the camera
		// first. A collider is a disc of diameter localScale.x.
		public static RaycastHit2D Raycast(Vector2 _origin, Vector2 _direction)
		{
			return new RaycastHit2D { collider = GameObject.All.Select(_obj => _obj.GetComponent<PolygonCollider2D>())
				.Where(_col => _col != null && Inside(_col.transform, _origin)).OrderBy(_col => _col.transform.position.z).FirstOrDefault() };
		}

		static bool Inside(Transform _shape, Vector2 _point)
		{
			float dx = _point.x - _shape.position.x, dy = _point.y - _shape.position.y;
			return 4f * (dx * dx + dy * dy) <= _shape.localScale.x * _shape.localScale.x;
		}
	}

	public static class Debug
	{
		public static void Log(object _message) { Console.WriteLine(_message); }
	}

	public static class Application
	{
		public static bool isQuitting;

		public static void Quit() { isQuitting = true; }
	}
}
