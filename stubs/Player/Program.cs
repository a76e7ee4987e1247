// The start (stand-in for the engine's player): starts the game-server stand-in on free loopback ports, loads the
// splash scene (or the scene named with --scene, as the editor opens one) and runs frames in real time, reading typed
// commands that stand in for touches, keys and the immediate-mode GUI:
//   call <object> <method> [arg]   SendMessage on the named GameObject, as a wired button does
//   set <object> <text>            sets the UIInput or UILabel on that object, or moves its UISlider to the number
//   key <KeyCode>                  presses a key for one frame (d, F8, Return...)
//   gui <text>                     presses the immediate-mode GUI button drawn with that text ("text#n": the n-th one)
//   tree                           prints the live hierarchy with the text of each label or input, then the texts that the
//                                  last OnGUI pass drew (labels, boxes, buttons)
//   wait <seconds>                 runs frames for that long before the next command
//   quit
// An <object> is a name or a path ending in it (Parent/Child), in double quotes where it has spaces; "name#n" is the
// n-th active one, as `tree` numbers them.
// Usage: dotnet run --project stubs/Player [dataFolder] [--scene Name] [--location latitude,longitude]
//   --location gives the device's position (the location service is off without it).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using GameServer;
using UnityEngine;

namespace StandInPlayer
{
	public static class Program
	{
		const float FrameSeconds = 1f / 30f;

		public static int Main(string[] args)
		{
			string data = null, scene = Scenes.Splash;
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--scene" && i + 1 < args.Length) {
					scene = args[++i];
				} else if (args[i] == "--location" && i + 1 < args.Length) {
					string[] at = args[++i].Split(',');
					StandIn.SetLocation(float.Parse(at[0], CultureInfo.InvariantCulture), float.Parse(at[1], CultureInfo.InvariantCulture));
				} else {
					data = args[i];
				}
			}
			using (StandInServer server = new StandInServer(data))
			{
				server.Start();
				Scenes.Register(StandInServer.Host, server.HttpPort);
				StandIn.LoadSceneNow(scene);

				var commands = new BlockingCollection<string>();
				new Thread(() => {
					string line;
					while ((line = Console.ReadLine()) != null) {
						commands.Add(line);
					}
					commands.Add("quit");
				}) { IsBackground = true }.Start();

				Stopwatch clock = Stopwatch.StartNew();
				double last = 0, waitUntil = 0;
				while (true) {
					double now = clock.Elapsed.TotalSeconds;
					StandIn.Frame((float)(now - last));
					last = now;
					string command;
					if (now >= waitUntil && commands.TryTake(out command)) {
						string[] words = Words(command);
						if (words.Length == 0) {
							continue;
						}
						if (words[0] == "quit") {
							break;
						}
						if (words[0] == "wait" && words.Length > 1) {
							waitUntil = now + double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
						} else {
							Console.WriteLine(Run(words));
						}
					}
					Thread.Sleep(Math.Max(0, (int)((last + FrameSeconds - clock.Elapsed.TotalSeconds) * 1000)));
				}
				PlayerPrefs.Save();
			}
			return 0;
		}

		/// <summary>The command's word, its object (in double quotes where the name has spaces) and the rest.</summary>
		static string[] Words(string command)
		{
			var words = new List<string>();
			string rest = command.Trim();
			for (int i = 0; i < 2 && rest.Length > 0; i++) {
				int end = i == 1 && rest[0] == '"' && rest.IndexOf('"', 1) > 0 ? rest.IndexOf('"', 1) : -1;
				if (end > 0) {
					words.Add(rest.Substring(1, end - 1));
					rest = rest.Substring(end + 1).TrimStart();
				} else {
					int space = rest.IndexOf(' ');
					words.Add(space < 0 ? rest : rest.Substring(0, space));
					rest = space < 0 ? "" : rest.Substring(space + 1).TrimStart();
				}
			}
			if (rest.Length > 0) {
				words.Add(rest);
			}
			return words.ToArray();
		}

		/// <summary>Runs one typed command and returns what it prints.</summary>
		public static string Run(string[] words)
		{
			GameObject target = words.Length > 1 ? Find(words[1]) : null;
			switch (words[0]) {
			case "tree":
				var text = new StringBuilder();
				var seen = new Dictionary<string, int>();
				foreach (Transform root in Roots()) {
					Print(root, 0, text, seen);
				}
				// What the last OnGUI pass drew.
				foreach (string drawn in StandIn.GuiTexts()) {
					text.Append("OnGUI \"").Append(drawn).Append('"').AppendLine();
				}
				return text.ToString();
			case "key":
				KeyCode key;
				if (words.Length < 2 || !Enum.TryParse(words[1].Length == 1 && char.IsDigit(words[1][0]) ? "Alpha" + words[1] : words[1], true, out key)) {
					return "usage: key <KeyCode>";
				}
				StandIn.PressKey(key);
				return "pressed " + key;
			case "gui":
				if (words.Length < 2) {
					return "usage: gui <button text>";
				}
				StandIn.PressGuiButton(string.Join(" ", words, 1, words.Length - 1));
				return "pressed GUI button " + string.Join(" ", words, 1, words.Length - 1);
			case "call":
				if (target == null) {
					return "no object " + words[1];
				}
				string[] rest = words.Length > 2 ? words[2].Split(new[] { ' ' }, 2) : new string[0];
				if (rest.Length == 0) {
					return "usage: call <object> <method> [arg]";
				}
				if (rest.Length > 1) {
					target.SendMessage(rest[0], Argument(target, rest[0], rest[1]));
				} else {
					target.SendMessage(rest[0]);
				}
				return "called " + rest[0] + " on " + words[1];
			case "set":
				if (target == null) {
					return "no object " + (words.Length > 1 ? words[1] : "");
				}
				string value = words.Length > 2 ? words[2] : "";
				UIInput input = target.GetComponent<UIInput>();
				UILabel label = target.GetComponent<UILabel>();
				UISlider slider = target.GetComponent<UISlider>();
				if (input != null) {
					input.value = value;
				} else if (label != null) {
					label.text = value;
				} else if (slider != null) {
					// As a drag does: the slider's onChange runs.
					slider.value = float.Parse(value, CultureInfo.InvariantCulture);
				} else {
					return "no UIInput, UILabel or UISlider on " + words[1];
				}
				return "set " + words[1];
			}
			return "commands: call <object> <method> [arg], set <object> <text>, key <KeyCode>, gui <text>, tree, wait <seconds>, quit";
		}

		/// <summary>The typed text as the first parameter of that method on the object takes it (an enum value, a number...).</summary>
		static object Argument(GameObject target, string method, string text)
		{
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
				for (Type type = behaviour.GetType(); type != null; type = type.BaseType) {
					foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name == method && ps.Length > 0) {
							Type p = ps[0].ParameterType;
							return p.IsEnum ? Enum.Parse(p, text) : p == typeof(string) ? text : Convert.ChangeType(text, p, CultureInfo.InvariantCulture);
						}
					}
				}
			}
			return text;
		}

		/// <summary>The live root objects, in the order `tree` prints them.</summary>
		static List<Transform> Roots()
		{
			var roots = new List<Transform>();
			foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject))) {
				if (go.transform.parent == null) {
					roots.Add(go.transform);
				}
			}
			return roots;
		}

		/// <summary>The n-th active object ("name#n", 1 without #) whose path ends with the given name or path, in tree order.</summary>
		static GameObject Find(string spec)
		{
			int hash = spec.LastIndexOf('#'), n = 1;
			if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out n)) {
				spec = spec.Substring(0, hash);
			} else {
				n = 1;
			}
			var all = new List<Transform>();
			foreach (Transform root in Roots()) {
				Collect(root, all);
			}
			foreach (Transform t in all) {
				string path = t.name;
				for (Transform p = t.parent; p != null && path.Length < spec.Length; p = p.parent) {
					path = p.name + "/" + path;
				}
				if (t.gameObject.activeInHierarchy && path == spec && --n == 0) {
					return t.gameObject;
				}
			}
			return null;
		}

		static void Collect(Transform t, List<Transform> into)
		{
			into.Add(t);
			foreach (Transform child in t) {
				Collect(child, into);
			}
		}

		static void Print(Transform t, int depth, StringBuilder text, Dictionary<string, int> seen)
		{
			text.Append(' ', depth * 2).Append(t.gameObject.name);
			if (!t.gameObject.activeInHierarchy) {
				text.Append(t.gameObject.activeSelf ? "" : " (inactive)");
			} else {
				// The n-th active object of a name is reached as "name#n".
				int n;
				seen[t.name] = n = seen.TryGetValue(t.name, out n) ? n + 1 : 1;
				if (n > 1) {
					text.Append('#').Append(n);
				}
			}
			UILabel label = t.GetComponent<UILabel>();
			UIInput input = t.GetComponent<UIInput>();
			string shown = label != null ? label.text : input != null ? input.value : null;
			if (!string.IsNullOrEmpty(shown)) {
				text.Append(" \"").Append(shown).Append('"');
			}
			text.AppendLine();
			foreach (Transform child in t) {
				Print(child, depth + 1, text, seen);
			}
		}
	}
}
