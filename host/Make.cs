// Small builders for the host's scenes and prefabs: the shapes the editor would have saved.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Make
{
	/// <summary>A world object under parent (or at the root) at a local position.</summary>
	public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 pos = default(Vector3))
	{
		return Obj(name, parent != null ? parent.transform : null, pos);
	}

	/// <summary>A UI object (RectTransform) under parent.</summary>
	public static GameObject Ui(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Ui(string name, GameObject parent)
	{
		return Ui(name, parent != null ? parent.transform : null);
	}

	public static Text Text(string name, GameObject parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Sprite Sprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		Sprite s;
		if (DefaultValues.Sprites != null && DefaultValues.Sprites.TryGetValue(name, out s)) return s;
		// A blank placeholder of that name when Resources/Image has no such file.
		return Resources.Load<Sprite>("Image/" + name) ?? new Sprite { name = name };
	}

	public static Image Image(string name, GameObject parent, string sprite_name = null)
	{
		Image i = Ui(name, parent).AddComponent<Image>();
		i.sprite = Sprite(sprite_name);
		return i;
	}

	/// <summary>Image + Button, with a child Text "NAME Label" when label is given.</summary>
	public static Button Button(string name, GameObject parent, string label = null, Action onClick = null)
	{
		Image img = Image(name, parent);
		Button b = img.gameObject.AddComponent<Button>();
		if (label != null) Text(name + " Label", img.gameObject, label);
		if (onClick != null) b.onClick.AddListener(() => onClick());
		return b;
	}

	/// <summary>A world box collider of the given size (the collider's size, the object unscaled).</summary>
	public static BoxCollider Box(string name, GameObject parent, Vector3 pos, Vector3 size)
	{
		GameObject go = Obj(name, parent, pos);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		return c;
	}

	public static Canvas Canvas(string name, Transform parent = null)
	{
		GameObject go = Ui(name, parent);
		return go.AddComponent<Canvas>();
	}

	/// <summary>An EventTrigger entry calling back on the given event type.</summary>
	public static EventTrigger Trigger(GameObject go, EventTriggerType type, Action<BaseEventData> call)
	{
		EventTrigger t = go.GetComponent<EventTrigger>();
		if (t == null) t = go.AddComponent<EventTrigger>();
		EventTrigger.Entry e = new EventTrigger.Entry();
		e.eventID = type;
		e.callback.AddListener(d => call(d));
		t.triggers.Add(e);
		return t;
	}

	/// <summary>An Animator clip with events at times (name:time pairs).</summary>
	public static AnimationClip Clip(string name, float length, string loop_while_bool, params object[] events)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		c.loop_while_bool = loop_while_bool;
		c.events = new List<AnimationEvent>();
		for (int i = 0; i + 1 < events.Length; i += 2)
			c.events.Add(new AnimationEvent() { functionName = (string)events[i], time = Convert.ToSingle(events[i + 1]) });
		return c;
	}

	/// <summary>Sets a private serialized field, as the editor's inspector would.</summary>
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>A curve through (time, value) pairs.</summary>
	public static AnimationCurve Curve(params float[] tv)
	{
		var keys = new Keyframe[tv.Length / 2];
		for (int i = 0; i < keys.Length; i++)
			keys[i] = new Keyframe(tv[i * 2], tv[i * 2 + 1]);
		return new AnimationCurve(keys);
	}
}
