// The start: does the engine's part and no more. It lays out the scene that the scripts expect, runs
// their Start and Update, and takes the player's clicks and menu buttons as typed lines.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	static readonly string[] s_Menus = { "MainMenu", "WinMenu", "LoseMenu", "MultipleWin" };
	static GameManager s_GameManager;

	static void Main()
	{
		Load();
		string line = "";
		do
		{
			Frame(line);
			Console.WriteLine(string.Join('\n', Shown()));
		}
		while (!Application.isQuitting && (line = Console.ReadLine()) != null);
	}

	// Sets the scene as the engine's scene loader would.
	public static void Load()
	{
		GameObject.All.Clear();
		Application.isQuitting = false;
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);

		MapGenerator generator = new GameObject("MapGenerator").AddComponent<MapGenerator>();
		// 100 faces and PelraTix, a unit apart on a grid that the screen shows whole.
		for (int i = 0; i < 101; ++i)
		{
			GameObject spot = new GameObject("Spawn");
			spot.transform.position = new Vector3(i % 11 - 5f, i / 11 - 4.5f, 0f);
			spot.transform.SetParent(generator.transform);
		}

		s_GameManager = new GameObject("GameManager").AddComponent<GameManager>();
		Set("m_MapGenerator", generator);
		foreach (string menu in s_Menus)
		{
			GameObject obj = new GameObject(menu);
			obj.SetActive(menu == "MainMenu");
			Set("m_" + menu, obj);
		}
		Send("Start");
	}

	static void Set(string _field, object _value)
	{
		typeof(GameManager).GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(s_GameManager, _value);
	}

	static void Send(string _method)
	{
		foreach (GameObject obj in GameObject.All.ToList())
			obj.SendMessage(_method);
	}

	// One frame: a menu button pressed, a left click at "X Y" in screen pixels, or neither.
	public static void Frame(string _line)
	{
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && float.TryParse(words[0], out float x) && float.TryParse(words[1], out float y))
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.leftButtonDown = true;
		}
		else if (_line is "Play" or "TryAgain" or "Quit")
			typeof(GameManager).GetMethod(_line).Invoke(s_GameManager, null);
		Send("Update");
		Input.leftButtonDown = false;
	}

	// Each shown menu, and each sprite with its centre in screen pixels, on the z 0 plane where
	// clicks land: 2D colliders leave z out.
	public static string[] Shown()
	{
		return GameObject.All.Where(_obj => _obj.activeSelf && s_Menus.Contains(_obj.name)).Select(_obj => "menu " + _obj.name)
			.Concat(GameObject.All.Where(_obj => _obj.GetComponent<SpriteRenderer>() != null).Select(_obj =>
			{
				Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(_obj.transform.position.x, _obj.transform.position.y, 0f));
				return $"{_obj.name} {MathF.Round(point.x)} {MathF.Round(point.y)}";
			})).ToArray();
	}
}
