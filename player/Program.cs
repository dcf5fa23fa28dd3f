// The console player: does the Unity player's part for one scene. It builds the scene's objects
// (Scenes.cs), runs frames, and turns typed commands into touches, contacts and button presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Parse;
using UnityEngine;

public static class Game {
	public static readonly string[] SceneNames = { "basketball", "ballbounce", "breakout", "catchthecubes", "deals", "partners", "map" };
	static string gui;
	static bool fingerDown;

	public static void Main(string[] args) {
		Start(args[0], args.Length > 1 ? args[1] : null);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim() != "") Do(line.Trim());
	}

	/// <summary>Signs the user in (none: nobody is) and loads the scene.</summary>
	public static void Start(string scene, string user = null) {
		int level = Array.IndexOf(SceneNames, scene);
		if (level < 0) throw new ArgumentException("no scene " + scene + "; one of: " + string.Join(" ", SceneNames));
		ParseUser.CurrentUser = user == null ? null : new ParseUser { ObjectId = user, SessionToken = "r:" + Guid.NewGuid().ToString("N") };
		Engine.Build = Scenes.Build;
		gui = "";
		fingerDown = false;
		Engine.Load(level);
		Frames(1);
	}

	/// <summary>Runs one command, then a frame (wait: its frames), and prints the GUI when it changed.</summary>
	public static void Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		int frames = 1;
		try {
			switch (w[0]) {
			case "wait": frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime); break;
			case "click": GUILayout.click = rest; frames = 2; break;
			case "tap": IT_Gesture.onMultiTapE?.Invoke(new Tap { pos = Point(w, 1) }); break;
			case "swipe": IT_Gesture.onSwipeE?.Invoke(new SwipeInfo { direction = Point(w, 1), speed = float.Parse(w[3], CultureInfo.InvariantCulture) }); break;
			case "drag":
				IT_Gesture.onDraggingStartE?.Invoke(new DragInfo { pos = Point(w, 1) });
				IT_Gesture.onDraggingE?.Invoke(new DragInfo { pos = Point(w, 3) });
				IT_Gesture.onDraggingEndE?.Invoke(new DragInfo { pos = Point(w, 3) });
				break;
			case "touch":
				// The finger goes down at the first touch and stays; a later touch moves it there.
				if (!fingerDown) IT_Gesture.onTouchDownPosE?.Invoke(Point(w, 1));
				fingerDown = true;
				IT_Gesture.onTouchPosE?.Invoke(Point(w, 1));
				break;
			case "enter":
			case "exit":
				string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				GameObject a = Find(w[1]), b = Find(w[2]);
				foreach (var (to, other) in new[] { (a, b), (b, a) }) {
					Send(to, other, message, other.GetComponent<Collider>());
					Send(to, other, message + "2D", other.GetComponent<Collider2D>());
				}
				break;
			case "collide":
				GameObject c = Find(w[1]), d = Find(w[2]);
				foreach (string m in new[] { "OnCollisionEnter2D", "OnCollisionExit2D" })
					foreach (var (to, other) in new[] { (c, d), (d, c) })
						Send(to, other, m, new Collision2D { transform = other.transform, rigidbody = other.GetComponent<Rigidbody2D>() });
				break;
			case "send":
				foreach (MonoBehaviour s in Find(w[1]).GetComponents<MonoBehaviour>()) {
					MethodInfo method = s.GetType().GetMethod(w[2]);
					method?.Invoke(s, method.GetParameters().Select((p, i) => Parse(w[3 + i], p.ParameterType)).ToArray());
				}
				break;
			case "set":
				foreach (Component k in Find(w[1]).GetComponents<Component>()) {
					FieldInfo field = k.GetType().GetField(w[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					field?.SetValue(k, Parse(string.Join(" ", w.Skip(3)), field.FieldType));
				}
				break;
			case "page": UnityEngine.Object.FindObjectOfType<UniWebView>().Receive(rest); break;
			case "scan": EasyCodeScanner.OnScannerMessage?.Invoke(rest); break;
			case "show":
				frames = 0;
				foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy)) {
					Rigidbody r = g.GetComponent<Rigidbody>();
					Rigidbody2D r2 = g.GetComponent<Rigidbody2D>();
					Console.WriteLine(g.name + " " + g.transform.position + (r ? " v " + r.velocity : r2 ? " v " + r2.velocity : ""));
				}
				break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		} catch (Exception e) {
			Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
		}
		Frames(frames);
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame();
		string now = string.Join(" | ", GUILayout.drawn);
		if (now != gui) Console.WriteLine("gui: " + now);
		gui = now;
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	static Vector2 Point(string[] w, int i) => new Vector2(float.Parse(w[i], CultureInfo.InvariantCulture), float.Parse(w[i + 1], CultureInfo.InvariantCulture));

	static object Parse(string value, Type type) {
		if (type != typeof(Vector2)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		string[] xy = value.Split(',');
		return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
	}

	/// <summary>A contact message to each script of one object, about the other, while both are there.</summary>
	static void Send(GameObject to, GameObject other, string message, object info) {
		if (to && other && info != null)
			foreach (MonoBehaviour s in to.GetComponents<MonoBehaviour>()) Engine.Send(s, message, info);
	}
}
