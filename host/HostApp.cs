// The host's part of the engine: builds the scenes, then turns one typed command into pointer events and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class HostApp
{
	/// <summary>Registers the scenes and prefabs, loads the menu and lets it start; returns what it printed.</summary>
	public static string Boot()
	{
		return Capture(() =>
		{
			Prefabs.Register();
			MenuScene.Register();
			LevelScenes.Register();
			GameScene.Register();
			SceneManager.LoadScene("Menu");
			Engine.Run(0.5f);
		});
	}

	/// <summary>Runs one command line, then a few frames; returns what was printed meanwhile (Debug lines too).</summary>
	public static string Run(string line)
	{
		return Capture(() =>
		{
			Execute(line.Trim());
			if (!Engine.Quitting)
				Engine.Run(0.2f);
		});
	}

	static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try { action(); }
		catch (ArgumentException e) { Console.WriteLine("error: " + e.Message); }
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}
		finally { Console.SetOut(old); }
		return sw.ToString();
	}

	static void Execute(string line)
	{
		if (line == "")
			return;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		switch (cmd)
		{
			case "press": Press(Need(rest)); break;
			case "click": Click(rest); break;
			case "drag": Drag(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
			case "slide": Slide(rest); break;
			case "wait": Engine.Run(Num(rest)); break;
			case "pinch": Pinch(Num(rest)); break;
			case "swipe": Swipe(Num(rest)); break;
			case "screen": Screen(); break;
			case "quit": Engine.Quit(); break;
			default: throw new ArgumentException("unknown command '" + cmd + "' (press, click, drag, slide, wait, pinch, swipe, screen, quit)");
		}
	}

	// ---- lookups ----

	/// <summary>The active object of that name (exact case first), a UI one before a world one.</summary>
	static GameObject Find(string name)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject root in Engine.Roots())
			Collect(root.transform, name, found);
		GameObject best = null;
		int best_score = -1;
		foreach (GameObject go in found)
		{
			int score = (go.name == name ? 2 : 0) + (go.transform is RectTransform ? 1 : 0);
			if (score > best_score) { best = go; best_score = score; }
		}
		return best;
	}

	static void Collect(Transform t, string name, List<GameObject> found)
	{
		if (!t.gameObject.activeSelf)
			return;
		if (string.Equals(t.gameObject.name, name, StringComparison.OrdinalIgnoreCase))
			found.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++)
			Collect(t.GetChild(i), name, found);
	}

	static GameObject Need(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			throw new ArgumentException("no active object named '" + name + "'");
		return go;
	}

	static float Num(string s)
	{
		float f;
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			throw new ArgumentException("not a number: '" + s + "'");
		return f;
	}

	static bool IsNum(string s)
	{
		float f;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	/// <summary>The enabled handlers of go and its parents; with first, only those of the nearest object that has one
	/// (as the event system bubbles a click or a drag up to its first receiver).</summary>
	static List<T> Handlers<T>(GameObject go, bool first) where T : class
	{
		List<T> list = new List<T>();
		for (Transform t = go.transform; t != null && !(first && list.Count > 0); t = t.parent)
			foreach (T h in t.GetComponents<T>())
			{
				Behaviour b = h as Behaviour;
				if (ReferenceEquals(b, null) || b.enabled)
					list.Add(h);
			}
		return list;
	}

	/// <summary>Puts the pointer over the UI, or over a world point (mouse position at its screen point).</summary>
	static PointerEventData PointAt(bool ui, Vector3 world)
	{
		if (!ui && Camera.main != null)
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		EventSystem es = EventSystem.current;
		if (es != null)
			es.pointer_over_ui = ui;
		PointerEventData data = new PointerEventData(es);
		data.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		return data;
	}

	// ---- commands ----

	static void Press(GameObject go)
	{
		bool ui = go.transform is RectTransform;
		PointerEventData data = PointAt(ui, go.transform.position);
		if (go.GetComponent<BoxCollider2D>() != null)
		{
			// A WorldButton gets the engine's mouse messages on its 2D collider.
			go.SendMessage("OnMouseDown");
			go.SendMessage("OnMouseUpAsButton");
			go.SendMessage("OnMouseUp");
			return;
		}
		List<IPointerClickHandler> handlers = Handlers<IPointerClickHandler>(go, true);
		if (handlers.Count == 0)
			throw new ArgumentException("'" + go.name + "' has nothing to press");
		foreach (IPointerClickHandler h in handlers)
			h.OnPointerClick(data);
	}

	static void Click(string rest)
	{
		string[] w = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length != 2)
			throw new ArgumentException("click X Z");
		PointerEventData data = PointAt(false, new Vector3(Num(w[0]), 0, Num(w[1])));
		RaycastHit hit;
		if (Camera.main == null || !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, -1))
			throw new ArgumentException("nothing at " + rest);
		foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(hit.collider.gameObject, true))
			h.OnPointerClick(data);
	}

	/// <summary>drag NAME X Z (into the world) or drag NAME NAME (onto a window); names may hold spaces.</summary>
	static void Drag(string[] w)
	{
		GameObject src = null, dst = null;
		Vector3 point = Vector3.zero;
		if (w.Length >= 3 && IsNum(w[w.Length - 2]) && IsNum(w[w.Length - 1]))
		{
			src = Find(string.Join(" ", w, 0, w.Length - 2));
			point = new Vector3(Num(w[w.Length - 2]), 0, Num(w[w.Length - 1]));
		}
		for (int i = 1; src == null && i < w.Length; i++)
		{
			src = Find(string.Join(" ", w, 0, i));
			dst = Find(string.Join(" ", w, i, w.Length - i));
			if (dst == null)
				src = null;
		}
		if (src == null)
			throw new ArgumentException("drag NAME X Z or drag NAME NAME: no such active objects in '" + string.Join(" ", w) + "'");

		// Pressed over the source, dragged a little, then moved out of its window.
		PointerEventData data = PointAt(true, Vector3.zero);
		foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(src, false)) h.OnPointerEnter(data);
		foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(src, true)) h.OnBeginDrag(data);
		Engine.Run(0.2f);
		foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(src, false)) h.OnPointerExit(data);

		data = PointAt(dst != null, point);
		if (dst != null)
			foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(dst, false)) h.OnPointerEnter(data);
		foreach (IDragHandler h in Handlers<IDragHandler>(src, true)) h.OnDrag(data);
		Engine.Run(0.2f);

		foreach (IEndDragHandler h in Handlers<IEndDragHandler>(src, true)) h.OnEndDrag(data);
		if (dst != null)
		{
			foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(dst, false)) h.OnPointerExit(data);
			PointAt(false, point);
		}
	}

	static void Slide(string rest)
	{
		int sp = rest.LastIndexOf(' ');
		if (sp < 0)
			throw new ArgumentException("slide NAME VALUE");
		GameObject go = Need(rest.Substring(0, sp));
		Slider slider = go.GetComponentInChildren<Slider>();
		if (slider == null)
			throw new ArgumentException("'" + go.name + "' has no slider");
		PointAt(true, Vector3.zero);
		slider.value = Num(rest.Substring(sp + 1));
	}

	/// <summary>Two touches move apart by px (together if negative) over ten frames, are held still for five, then lifted.</summary>
	static void Pinch(float px)
	{
		float start = 100 + Math.Abs(px);
		for (int i = 0; i <= 15; i++)
		{
			Input.touches = new[] { new Touch(), new Touch { position = new Vector2(start + px * Math.Min(i, 10) / 10, 0) } };
			Engine.Run(1f / 30);
		}
		Input.touches = new Touch[0];
	}

	/// <summary>The mouse held and moved sideways by px over half a second, then released.</summary>
	static void Swipe(float px)
	{
		Input.SetMouseButton(0, true);
		// "Mouse X" is each frame's movement times the axis's default sensitivity, 0.1.
		Input.SetAxis("Mouse X", px / 15 * .1f);
		Engine.Run(.5f);
		Input.SetMouseButton(0, false);
		Input.SetAxis("Mouse X", 0);
	}

	/// <summary>Prints the open windows, then the active texts, the sprites and fills of active images and the sliders, by object name.</summary>
	static void Screen()
	{
		List<string> windows = new List<string>(), lines = new List<string>();
		foreach (GameObject root in Engine.Roots())
			Show(root.transform, windows, lines);
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		Console.WriteLine("windows: " + (windows.Count == 0 ? "none" : string.Join(", ", windows)));
		foreach (string l in lines)
			Console.WriteLine("  " + l);
	}

	static void Show(Transform t, List<string> windows, List<string> lines)
	{
		GameObject go = t.gameObject;
		if (!go.activeSelf)
			return;
		string name = go.name;
		foreach (Component c in go.GetComponents<Component>())
		{
			Behaviour b = c as Behaviour;
			if (!ReferenceEquals(b, null) && !b.enabled)
				continue;
			Text text = c as Text;
			TextMesh mesh = c as TextMesh;
			Image image = c as Image;
			Slider slider = c as Slider;
			if (text != null && text.text != "")
				lines.Add(name + ": \"" + text.text + "\"");
			else if (mesh != null && mesh.text != "")
				lines.Add(name + ": \"" + mesh.text + "\"");
			else if (image != null && (image.sprite != null || image.fillAmount < 1f))
				lines.Add(name + ": image " + (image.sprite != null ? image.sprite.name : "-")
					+ (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : ""));
			else if (slider != null)
				lines.Add(name + ": slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			else if (IsWindow(c) && !windows.Contains(go.name))
				windows.Add(go.name);
		}
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), windows, lines);
	}

	/// <summary>A window: a CanvasGroup panel, or a component of a *Window, *Menu, *Screen or Container class.</summary>
	static bool IsWindow(Component c)
	{
		if (c is CanvasGroup)
			return true;
		for (Type type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			if (type.Name.EndsWith("Window") || type.Name.EndsWith("Menu") || type.Name.EndsWith("Screen") || type.Name == "Container")
				return true;
		return false;
	}
}
