// The start (stand-in for the engine's player): starts the game-server stand-in on free loopback ports, loads the
// splash scene and runs frames in real time, reading typed commands that stand in for touches:
//   call <object> <method> [arg]   SendMessage on the named GameObject, as a wired button does
//   set <object> <text>            sets the UIInput or UILabel on that object
//   tree                           prints the live hierarchy with the text of each label
//   wait <seconds>                 runs frames for that long before the next command
//   quit
// Usage: dotnet run --project stubs/Player [dataFolder]
using System;
using System.Collections.Concurrent;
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
			using (StandInServer server = new StandInServer(args.Length > 0 ? args[0] : null))
			{
				server.Start();
				Scenes.Register(StandInServer.Host, server.HttpPort);
				StandIn.LoadSceneNow(Scenes.Splash);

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
						string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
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

		/// <summary>Runs one typed command and returns what it prints.</summary>
		public static string Run(string[] words)
		{
			GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			switch (words[0]) {
			case "tree":
				var text = new StringBuilder();
				foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject))) {
					if (go.transform.parent == null) {
						Print(go.transform, 0, text);
					}
				}
				return text.ToString();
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
				if (input != null) {
					input.value = value;
				} else if (label != null) {
					label.text = value;
				} else {
					return "no UIInput or UILabel on " + words[1];
				}
				return "set " + words[1];
			}
			return "commands: call <object> <method> [arg], set <object> <text>, tree, wait <seconds>, quit";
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

		static void Print(Transform t, int depth, StringBuilder text)
		{
			text.Append(' ', depth * 2).Append(t.gameObject.name);
			if (!t.gameObject.activeSelf) {
				text.Append(" (inactive)");
			}
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text)) {
				text.Append(" \"").Append(label.text).Append('"');
			}
			text.AppendLine();
			foreach (Transform child in t) {
				Print(child, depth + 1, text);
			}
		}
	}
}
