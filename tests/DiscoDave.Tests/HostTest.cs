/*
 * Runs the game as the host example starts it, on a fresh engine and a throw-away prefs file, and
 * drives it with the host's commands. Jump steers the character for one bounce, onto the target
 * colour or off it, moving when it can, and runs frames until it lands. PlayUntil lands on target
 * until the round reaches what it waits for, then LoseTurn lands off it and takes the game over.
 */
using System;
using System.IO;
using Atlas;
using DiscoDave;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiscoDave.Tests
{
	public abstract class HostTest : IDisposable
	{
		private readonly string _prefs = Path.GetTempFileName();

		protected HostTest()
		{
			File.Delete(_prefs);
			Environment.SetEnvironmentVariable("DISCODAVE_PREFS", _prefs);
			Engine.Reset();
			UnityEngine.Random.InitState(7);
			UnityPurchasing.Paid = false;
			GameScene.Config = BuildConfigType.Release;
		}

		public void Dispose()
		{
			File.Delete(_prefs);
		}

		protected void Start(bool playedTutorial = true)
		{
			if (playedTutorial)
			{
				PlayerPrefs.SetInt("PlayedTutorial", 1);
			}
			Program.Start();
			Run("frames 2");
		}

		protected static void Run(string command)
		{
			Program.Run(command);
		}

		protected static bool Shown(string path)
		{
			return GameObject.Find(path) != null;
		}

		protected static string Text(string path)
		{
			return GameObject.Find(path).GetComponent<Text>().text;
		}

		protected static Game Game
		{
			get { return AtlasExtensions.Resolve<Game>(); }
		}

		protected static PlayerProfile Profile
		{
			get { return AtlasExtensions.Resolve<PlayerProfile>(); }
		}

		/// <summary>Returns whether the character was moved.</summary>
		protected static bool Jump(bool onTarget)
		{
			var character = UnityEngine.Object.FindObjectOfType<Character>();
			var board = UnityEngine.Object.FindObjectOfType<Board>();
			var moved = false;
			var moves = new[] { (-1, 0, "LeftArrow"), (1, 0, "RightArrow"), (0, 1, "UpArrow"), (0, -1, "DownArrow"), (0, 0, "") };
			foreach (var (dx, dz, key) in moves)
			{
				int x = character.X + dx, z = character.Z + dz;
				if (x < 0 || z < 0 || x >= Board.SIZE || z >= Board.SIZE || (board.ColorAt(x, z) == board.TargetColor) != onTarget)
				{
					continue;
				}
				if (key != "")
				{
					Run("key " + key);
					moved = true;
				}
				break;
			}

			var score = Game.Status.Score;
			for (var frame = 0; frame < 45 && Game.Status.Score == score && Shown("Canvas/Gameplay") && !Shown("Canvas/Revive") && !Shown("Canvas/GameOver"); frame++)
			{
				Run("frames 1");
			}
			Run("frames 1");
			return moved;
		}

		protected static void PlayUntil(Func<bool> reached)
		{
			for (var jump = 0; jump < 60 && !reached(); jump++)
			{
				Jump(true);
			}
			LoseTurn();
		}

		protected static void LoseTurn()
		{
			Jump(false);
			Run("tap Canvas/Revive/Cancel");
		}
	}
}
