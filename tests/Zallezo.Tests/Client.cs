using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using GameServer;
using StandInPlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zallezo.Tests
{
	/// <summary>
	/// The client as the start joins it, for one test: the game-server stand-in in-process on free loopback ports with a
	/// copy of the shipped data under the test's own folder, the three first scenes registered, and the engine
	/// stand-in's frames run by the test.
	/// </summary>
	public sealed class Client : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "zallezo-test-" + Guid.NewGuid().ToString("N"));
		public readonly StandInServer Server;

		public Client()
		{
			string data = Path.Combine(Folder, "data");
			Copy(StandInServer.DefaultDataFolder(), data);
			StandIn.Reset(true);
			// One process runs every test: the billing plug-in's listeners from earlier tests go.
			foreach (FieldInfo f in typeof(Prime31.GoogleIABManager).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (typeof(Delegate).IsAssignableFrom(f.FieldType)) {
					f.SetValue(null, null);
				}
			}
			// Nor are the bundles and the downloads that earlier tests' ended coroutines left.
			AssetBundleManager.UnloadAllBundles();
			((System.Collections.IList)typeof(AssetBundleManager).GetField("downloading", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
			StandIn.persistentDataPath = Path.Combine(Folder, "save");
			Server = new StandInServer(data);
			Server.Start();
			Scenes.Register(StandInServer.Host, Server.HttpPort);
		}

		/// <summary>Writes the server's answer to POST /api/name/.</summary>
		public void Api(string name, string json)
		{
			File.WriteAllText(Path.Combine(Server.DataFolder, "api", name + ".json"), json);
		}

		/// <summary>Loads the splash scene and runs frames until the main menu is the current sub-scene.</summary>
		public void StartToMainMenu()
		{
			StandIn.LoadSceneNow(Scenes.Splash);
			Assert.True(RunUntil(() => SubSceneManager.InstanceNotChecked != null && SubSceneManager.Instance.currentSSType == SSType.MainMenu
				&& SubSceneManager.Instance.nextSSType == SSType.MainMenu && !InputMask.enabled), "the main menu was not reached");
		}

		/// <summary>
		/// Runs 1/30 s frames until the condition holds (true) or the game time runs out (false); on a busy machine it
		/// goes on for at least 10 s of real time, so that the server stand-in's threads get their turn.
		/// </summary>
		public bool RunUntil(Func<bool> condition, float seconds = 30f)
		{
			Stopwatch clock = Stopwatch.StartNew();
			for (float t = 0; t < seconds || clock.Elapsed.TotalSeconds < 10; t += 1f / 30f) {
				if (condition()) {
					return true;
				}
				Frame();
			}
			return condition();
		}

		/// <summary>Runs frames for that much game time.</summary>
		public void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += 1f / 30f) {
				Frame();
			}
		}

		static void Frame()
		{
			StandIn.Frame(1f / 30f);
			Thread.Sleep(1);
		}

		public void Dispose()
		{
			StandIn.Reset(true);
			Server.Dispose();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}

		static void Copy(string from, string to)
		{
			foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) {
				Directory.CreateDirectory(dir.Replace(from, to));
			}
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
				File.Copy(file, file.Replace(from, to));
			}
		}
	}
}
