// The host's part, in place of Unity's player: it builds in code the scene's objects that
// shared/scene.md lists, calls Start on every script, then reads commands from standard input, one
// a line, and delivers them as the player would: clicks, typed text, messages, keys, the mouse and
// time. Its one argument, optional, is a resources folder to use in place of the shipped one.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
	/// <summary>The time of one frame.</summary>
	const float Step = 0.1f;
	static readonly string shipped = Resources.folder;

	/// <summary>Objects in the order that scripts index them: a leading space marks a child of the
	/// object above; then the components.</summary>
	static readonly string[] scene = {
		"Camera Camera cam_script",
		"ANI Animation",
		"title UILabel",
		"b_bar",
		"icon_rating UISprite",
		"icon_support UISprite",
		"rec but_menu BoxCollider",
		"l_rec UILabel",
		"fav but_menu Animation BoxCollider",
		"l_fav UILabel",
		"tim but_menu BoxCollider",
		"l_tim UILabel",
		"clear_mem clear_mem_script BoxCollider",
		"sv UIPanel sv",
		" my_grid UIGrid",
		"but UI2DSprite but BoxCollider",
		" 0 UILabel",
		"title2 UILabel",
		"a_but_back0 but_menu BoxCollider",
		" 0 UILabel",
		"sv2 UIPanel",
		" my_grid2 UIGrid",
		"but2 but BoxCollider",
		" 0 UISprite",
		" 1 star_script UI2DSprite BoxCollider",
		" 2 UILabel",
		" 3 UI2DSprite",
		" 4 star_script UI2DSprite BoxCollider",
		" 5 star_script UI2DSprite BoxCollider",
		" 6 star_script UI2DSprite BoxCollider",
		" 7 star_script UI2DSprite BoxCollider",
		" 8 rem_script BoxCollider",
		"title3 UILabel",
		"a_but_back but BoxCollider",
		" 0 UILabel",
		"sv3 UIPanel",
		"label_h UILabel BoxCollider",
		"label_text UILabel BoxCollider",
		"img_e UI2DSprite BoxCollider",
		"but3 star_script UISprite BoxCollider",
		" 0 UILabel",
		"star_ring AudioSource",
		"ring AudioSource",
		"timer_bar Animation timer_bar_script",
		" wheel wheel_script BoxCollider",
		" wheel2 UISprite Animation",
		" timer_text1 UILabel UIInput BoxCollider timer_text_script",
		" timer_text2 UILabel UIInput BoxCollider timer_text_script",
		" timer_text3 UILabel UIInput BoxCollider timer_text_script",
		" start_btn UILabel but_menu BoxCollider",
		"wwwimg UI2DSprite wwwimg BoxCollider",
	};

	/// <summary>What Unity's inspector holds for the scene: object, field, value.</summary>
	static readonly string[][] settings = {
		new[] { "rec", "_type", "but_rec" },
		new[] { "fav", "_type", "but_fav" },
		new[] { "tim", "_type", "timer" },
		new[] { "a_but_back0", "_type", "but_rec" },
		new[] { "start_btn", "_type", "timer_start" },
		new[] { "label_h", "height", "40" },
		new[] { "label_text", "height", "100" },
		new[] { "wheel", "camera", "Camera" },
		new[] { "wheel", "l_tim", "l_tim" },
	};

	public static void Main(string[] args)
	{
		Run(Console.In, args.Length > 0 ? args[0] : null);
	}

	/// <summary>Builds a fresh scene, starts it, then runs the commands until quit, the end of the
	/// input or Application.Quit.</summary>
	public static void Run(TextReader input, string resources = null)
	{
		Build(resources);
		string line;
		while (!Application.quitRequested && (line = input.ReadLine()?.Trim()) != null && line != "quit")
		{
			if (line.Length == 0) continue;
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Object.EndFrame();
		}
	}

	static void Build(string resources)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) Object.Destroy(go);
		Object.EndFrame();
		Resources.folder = resources ?? shipped;
		Application.quitRequested = false;
		Time.deltaTime = Step;
		GameObject root = null;
		foreach (string row in scene)
		{
			string[] words = row.Trim().Split(' ');
			GameObject go = new GameObject(words[0]);
			if (row[0] == ' ') go.transform.parent = root.transform;
			else root = go;
			foreach (string type in words.Skip(1))
				go.AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + type) ?? typeof(GameObject).Assembly.GetType(type) ?? typeof(foundation).Assembly.GetType(type));
		}
		foreach (string[] s in settings) Set(s[0], s[1], s[2]);
		GameObject.Find("Camera").transform.position = new Vector3(0, 0, -10);
		GameObject.Find("wheel").GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage("Start");
		Object.EndFrame();
	}

	/// <summary>Update on every script, then the end of the frame.</summary>
	static void Frame()
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage("Update");
		Object.EndFrame();
	}

	static void Command(string line)
	{
		string[] w = line.Split(' ', 3);
		string rest = w.Length > 2 ? w[2] : "";
		switch (w[0])
		{
			case "click":
				Find(w[1]).SendMessage("OnClick");
				break;
			case "type":
				GameObject field = Find(w[1]);
				field.GetComponent<UIInput>().value = rest;
				field.SendMessage("OnInput", rest);
				break;
			case "send":
				Find(w[1]).SendMessage(rest);
				break;
			case "key":
				Input.held.Add(Enum.Parse<KeyCode>(w[1]));
				try { Frame(); } finally { Input.held.Clear(); }
				break;
			case "drag":
				Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture), 0);
				Input.mouseHeld = true;
				try { Frame(); } finally { Input.mouseHeld = false; }
				break;
			case "wait":
				for (int i = (int)Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) / Step); i > 0; i--) Frame();
				break;
			case "set":
				string[] fieldValue = rest.Split(' ', 2);
				Set(w[1], fieldValue[0], fieldValue.Length > 1 ? fieldValue[1] : "");
				break;
			case "show":
				Show(Find(w[1]).transform, 0);
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.all) Console.WriteLine(pref.Key + "=" + pref.Value);
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
	}

	/// <summary>A name as GameObject.Find takes it, then /INDEX for each child step.</summary>
	static GameObject Find(string path)
	{
		string[] steps = path.Split('/');
		GameObject go = GameObject.Find(steps[0]);
		if (go == null) throw new ArgumentException("no object " + steps[0]);
		foreach (string step in steps.Skip(1)) go = go.transform.GetChild(int.Parse(step)).gameObject;
		return go;
	}

	/// <summary>Sets a public field of a component of the object; a field that holds a component
	/// takes that of the object of that name, as the inspector does.</summary>
	static void Set(string path, string field, string value)
	{
		foreach (Component c in Find(path).GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(field);
			if (f == null) continue;
			f.SetValue(c, typeof(Component).IsAssignableFrom(f.FieldType) ? Find(value).GetComponent(f.FieldType)
				: Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		throw new ArgumentException("no field " + field + " on " + path);
	}

	static void Show(Transform t, int depth)
	{
		string line = new string(' ', 2 * depth) + t.gameObject.name + " @" + Text(t.position);
		Vector3 s = t.localScale;
		if (s.x != 1 || s.y != 1 || s.z != 1) line += " scale=" + Text(s);
		foreach (Component c in t.gameObject.GetComponents<Component>()) line += " " + State(c);
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}

	/// <summary>A component's visible state; a script of src/ shows its own public fields.</summary>
	static string State(Component c)
	{
		string color = c is UIWidget w ? " color=(" + Text(w.color.r) + ", " + Text(w.color.g) + ", " + Text(w.color.b) + ", " + Text(w.color.a) + ")" : "";
		switch (c)
		{
			case UILabel label: return "UILabel " + Text(label.text) + color;
			case UIInput input: return "UIInput " + Text(input.value);
			case UI2DSprite sprite: return "UI2DSprite " + (sprite.sprite2D == null ? "-" : sprite.sprite2D.name) + " " + sprite.width + "x" + sprite.height + color;
			case UISprite sprite: return "UISprite fill=" + Text(sprite.fillAmount) + color;
			case UIPanel panel: return "UIPanel depth=" + panel.depth;
			case Animation animation: return "Animation " + (animation.played ?? "-");
			case AudioSource audio: return "AudioSource " + (audio.isPlaying ? "playing" : "stopped");
			case BoxCollider box: return "BoxCollider " + (box.enabled ? "on" : "off");
		}
		if (c.GetType().Assembly != typeof(foundation).Assembly) return c.GetType().Name;
		return c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => " " + f.Name + "=" + Text(f.GetValue(c))));
	}

	static string Text(object value)
	{
		switch (value)
		{
			case null: return "null";
			case string s: return "\"" + s.Replace("\n", "\\n") + "\"";
			case float f: return (Math.Round(f, 3) + 0.0).ToString(CultureInfo.InvariantCulture); // + 0.0: no "-0"
			case bool b: return b ? "true" : "false";
			case Vector3 v: return "(" + Text(v.x) + ", " + Text(v.y) + ", " + Text(v.z) + ")";
			case Component k: return k.gameObject.name;
			case Object o: return o.name;
			default: return value.ToString();
		}
	}
}
