// The start: what Unity does for this game and no more. It registers with the Unity stand-in a builder for each
// scene the game loads on its way to the city and for each prefab that path instantiates and drives, loads the
// first scene and runs the player loop until the game quits or the process is stopped. Each line typed on the
// console is typed into the game (StandIn.Type).
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace GameStart
{
	public class Program
	{
		// The first scene of the build: its only object holds StartToLogin, which loads "Login".
		public const string FirstScene = "Start";

		private const float FrameTime = 1f / 30f;

		// Unity's Time.maximumDeltaTime: a longer frame (a scene or the tables loading) counts as this long.
		private const float MaximumDeltaTime = 1f / 3f;

		public static void Main(string[] args)
		{
			Register();
			Application.LoadLevel(FirstScene);
			new Thread(() =>
			{
				for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
				{
					StandIn.Type(line);
				}
			}) { IsBackground = true }.Start();
			Stopwatch clock = Stopwatch.StartNew();
			double last = -FrameTime;
			bool entered = false;
			while (!StandIn.QuitRequested)
			{
				double now = clock.Elapsed.TotalSeconds;
				StandIn.Step(Mathf.Min((float)(now - last), MaximumDeltaTime));
				last = now;
				if (!entered && Singleton<Game>.Instance.EnterGameState)
				{
					entered = true;
					UnityEngine.Debug.Log("Game.EnterGameState is true: in the game, scene '" + Application.loadedLevelName + "'");
				}
				double left = FrameTime - (clock.Elapsed.TotalSeconds - now);
				if (left > 0)
				{
					Thread.Sleep((int)(left * 1000));
				}
			}
		}
	
		/// <summary>The scene and prefab builders of the way to the city.</summary>
		public static void Register()
		{
			StandIn.RegisterScene(FirstScene, Scenes.BuildStart);
			StandIn.RegisterScene("Login", Scenes.BuildLogin);
			StandIn.RegisterScene("Loading", Scenes.BuildLoading);
			StandIn.RegisterScene(Scenes.CitySceneName(), Scenes.BuildCity);
			Prefabs.Register();
			Prefabs.WorldLandLayout();
			StandIn.PrefabForm = Build.Form;
			StandIn.RegisterPrefab("Prefabs/Update_GD/Update_GD", Prefabs.BuildUpdateGD);
		}
	}
}
