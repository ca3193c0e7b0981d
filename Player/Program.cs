// The example host: plays Unity's part for the game's scripts (builds the scene, runs the frames, feeds typed input).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Path.Combine(Environment.CurrentDirectory, "prefs");
		for (int i = 0; i < args.Length; i++)
		{
			string value = i + 1 < args.Length ? args[i + 1] : "";
			try
			{
				switch (args[i])
				{
					case "--prefs": prefs = value; i++; break;
					case "--seed": UnityEngine.Random.seed = int.Parse(value); i++; break;
					case "--lang": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), value); i++; break;
					case "--dev": Debug.isDebugBuild = true; break;
					case "--reachability": InternetReachabilityVerifier.CheckUrl = value; i++; break;
					case "--controls": SceneBuilder.Controls = (ControlInput)Enum.Parse(typeof(ControlInput), value); i++; break;
					case "--smtp": Environment.SetEnvironmentVariable("SPIRITRUN_SMTP_HOST", value.Split(':')[0]); Environment.SetEnvironmentVariable("SPIRITRUN_SMTP_PORT", value.Split(':')[1]); i++; break;
					default: throw new ArgumentException(args[i]);
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine("usage: Player [--prefs DIR] [--seed N] [--lang LANGUAGE] [--dev] [--reachability URL] [--smtp HOST:PORT] [--controls Keyboard|Tablet|Gamepad]");
				return 2;
			}
		}
		Start(prefs);
		string line;
		while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
				try
				{
					Command(line.Trim());
				}
				catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
				{
					Console.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
				}
		PlayerPrefs.Save();
		return 0;
	}

	// A new game in this process: the data folders, the scene, its first frame.
	public static void Start(string prefsFolder)
	{
		PlayerLoop.Reset();
		// The game's global state (GameInfo's statics) starts afresh, as in a new process.
		foreach (FieldInfo f in typeof(GameInfo).GetFields(BindingFlags.Static | BindingFlags.Public))
			f.SetValue(null, f.FieldType.IsValueType || f.FieldType.IsGenericType ? Activator.CreateInstance(f.FieldType) : null);
		GameInfo.LookatHelper = new GameObject().transform;
		Directory.CreateDirectory(prefsFolder);
		Application.SetPaths(prefsFolder);
		PlayerLoop.BeginScene();
		SceneBuilder.Build();
		PlayerLoop.EndScene();
		PlayerLoop.Frame();
	}

	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Console.WriteLine("> " + line);
		switch (w[0])
		{
			case "wait": PlayerLoop.Run(Seconds(w, 1, 1f)); break;
			case "tap": Tap(string.Join(" ", w.Skip(1)), Vector2.zero); break;
			case "drag": Tap(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Direction(w[w.Length - 1]) * (Screen.height / 3f)); break;
			case "key": Hold(Key(w[1]), 0.1f); break;
			case "hold": Hold(Key(w[1]), Seconds(w, 2, 0.5f)); break;
			case "swipe": Swipe(w.Length > 1 ? w[1] : "left"); break;
			case "tilt": Input.SetAcceleration(new Vector3(Seconds(w, 1, 0f), 0f, 0f)); break;
			case "inspect": Inspect(string.Join(" ", w.Skip(1))); break;
			case "screen": Console.Write(Screenshot()); break;
			case "quit": Application.Quit(); break;
			case "pause": Pause(Seconds(w, 1, 1f)); break;
			case "send": Send(w); break;
			default: Console.WriteLine("unknown command: " + w[0] + " (wait SECONDS, tap OBJECT[#N], drag OBJECT up|down|left|right, key KEY, hold KEY SECONDS, swipe left|right|up|down, tilt X, screen, inspect OBJECT, pause SECONDS, send OBJECT METHOD [ARG], quit)"); break;
		}
	}

	// A message from the device's Java side (UnitySendMessage), which calls only the receivers the game wrote for it:
	// AndroidNativeReciverJs's inBroadcast_ methods and the quest reward.
	static void Send(string[] w)
	{
		if (w[2] != "ProcessQuestReward" && !(w[2].StartsWith("inBroadcast_") && typeof(AndroidNativeReciverJs).GetMethod(w[2]) != null))
			Console.WriteLine("send: " + w[2] + " is not a receiver the device's Java side calls; nothing sent");
		else
			GameObject.Find(w[1])?.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : (object)w[3]);
	}

	static float Seconds(string[] w, int i, float fallback)
	{
		return w.Length > i ? float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture) : fallback;
	}

	static KeyCode Key(string name)
	{
		if (name.Length == 1 && char.IsDigit(name[0]))
			name = "Alpha" + name;
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	// The player leaves the game and comes back: OnApplicationPause(true), the time away on the wall clock with no frames, OnApplicationPause(false).
	static void Pause(float seconds)
	{
		foreach (bool paused in new[] { true, false })
		{
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(c => c.gameObject).Distinct().ToArray())
				go.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
			if (paused)
				System.Threading.Thread.Sleep((int)(seconds * 1000f));
		}
		PlayerLoop.Run(0.25f);
	}

	static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		PlayerLoop.Run(Math.Max(seconds, Time.FrameStep));
		Input.SetKey(key, false);
		PlayerLoop.Run(0.1f);
	}

	// A press and release of Fire1 at the object's screen point, through the camera its button raycasts from; a drag moves the
	// pressed mouse by the given offset over a few frames before the release.
	static void Tap(string name, Vector2 move)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("tap: no active object " + name);
			return;
		}
		Camera cam = ButtonCamera(go);
		Collider col = go.GetComponent<Collider>();
		Vector3 point = cam.WorldToScreenPoint(col != null ? col.bounds.center : go.transform.position);
		// A finger touches only what is drawn: in front of an enabled camera, inside the screen.
		if (!cam.enabled || point.z <= 0f || point.x < 0f || point.x > Screen.width || point.y < 0f || point.y > Screen.height)
		{
			Console.WriteLine("tap: " + name + " is not on the screen; nothing pressed");
			return;
		}
		Input.SetMouse(point, true);
		PlayerLoop.Frame();
		for (int i = 1; i <= 5 && move != Vector2.zero; i++)
		{
			Input.SetMouse(point + (Vector3)(move * (i / 5f)), true);
			PlayerLoop.Frame();
		}
		PlayerLoop.Frame();
		Input.SetMouse(point + (Vector3)move, false);
		PlayerLoop.Run(0.25f);
	}

	// An object by name or path, as GameObject.Find; NAME#N is the Nth active one with that name or path, in hierarchy order.
	static GameObject Find(string name)
	{
		int hash = name.LastIndexOf('#');
		if (hash < 0)
			return GameObject.Find(name);
		string path = "/" + name.Substring(0, hash).Trim('/');
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(t => t.GetComponentsInChildren<Transform>())
			.Where(t => ("/" + ObjectPath(t)).EndsWith(path)).Skip(int.Parse(name.Substring(hash + 1)) - 1).FirstOrDefault()?.gameObject;
	}

	// Each component on the object with its public fields and readable public properties, as Unity's Inspector lists them:
	// an object reference as its name, an array as its length. Renderers' and mesh filters' own copies are not made.
	static void Inspect(string name)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("inspect: no active object " + name);
			return;
		}
		foreach (Component c in go.GetComponents<Component>())
		{
			Console.WriteLine(c.GetType().Name);
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
				if (m is FieldInfo f)
					Console.WriteLine("  " + f.Name + ": " + Value(f.GetValue(c)));
				else if (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.Name != "material" && p.Name != "materials" && p.Name != "mesh")
					Console.WriteLine("  " + p.Name + ": " + Value(p.GetValue(c)));
		}
	}

	static string Value(object v)
	{
		return v == null || (v is UnityEngine.Object o && o == null) ? "None" : v is UnityEngine.Object u ? u.name : v is Array a ? "Array(" + a.Length + ")" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
	}

	static Camera ButtonCamera(GameObject go)
	{
		foreach (Component c in go.GetComponents<MonoBehaviour>())
		{
			FieldInfo f = c.GetType().GetField("OverrideCam", BindingFlags.Instance | BindingFlags.Public);
			if (f != null && f.GetValue(c) as Camera != null)
				return (Camera)f.GetValue(c);
		}
		return GameObject.Find("Menu Camera").GetComponent<Camera>();
	}

	// A touch that moves across a third of the screen in the given direction over a few frames.
	static void Swipe(string direction)
	{
		Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 step = Direction(direction) * (Screen.width / 3f / 5f);
		Input.SetTouches(new Touch(from, TouchPhase.Began));
		PlayerLoop.Frame();
		for (int i = 1; i <= 5; i++)
		{
			Input.SetTouches(new Touch(from + step * i, TouchPhase.Moved));
			PlayerLoop.Frame();
		}
		Input.SetTouches(new Touch(from + step * 5, TouchPhase.Ended));
		PlayerLoop.Frame();
		Input.SetTouches();
		PlayerLoop.Run(0.25f);
	}

	static Vector2 Direction(string d)
	{
		return d == "left" ? new Vector2(-1f, 0f) : d == "right" ? Vector2.right : d == "up" ? Vector2.up : new Vector2(0f, -1f);
	}

	// The texts a player sees now: active text objects in front of an enabled camera, and the open popup.
	public static string Screenshot()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			string text = c is TextMesh tm ? tm.text : c is GUIText gt ? gt.text : c is UnityEngine.UI.Text ut ? ut.text : null;
			if (string.IsNullOrEmpty(text) || (c.GetComponent<Renderer>() != null && !c.GetComponent<Renderer>().enabled))
				continue;
			if (c is TextMesh && !cams.Any(cam => InView(cam, c.transform.position)))
				continue;
			sb.AppendLine(ObjectPath(c.transform) + ": " + text.Replace("\n", " | "));
		}
		Core_CharacteReaderSc reader = UnityEngine.Object.FindObjectOfType<Core_CharacteReaderSc>();
		if (reader != null && reader.CharacterData != null && reader.CharacterData.Length > 0 && !GameInfo.SessionInProgress)
		{
			Character ch = reader.CharacterData[reader.ActiveChar];
			sb.AppendLine("character: " + ch.Name + (ch.Bought ? "" : " (locked)"));
		}
		PopUpControlSc pop = UnityEngine.Object.FindObjectOfType<PopUpControlSc>();
		if (pop != null && pop.PopUpActive)
		{
			Transform open = typeof(PopUpControlSc).GetField("pop_activeTr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pop) as Transform;
			sb.AppendLine("popup: " + (open != null ? open.name + " (" + Array.FindIndex(pop.PopUpArray, p => p.name + "(Clone)" == open.name) + ")" : "?"));
		}
		return sb.ToString();
	}

	static bool InView(Camera cam, Vector3 p)
	{
		Vector3 v = cam.WorldToViewportPoint(p);
		return v.z > 0f && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
	}

	static string ObjectPath(Transform t)
	{
		return t.parent == null ? t.name : ObjectPath(t.parent) + "/" + t.name;
	}
}
