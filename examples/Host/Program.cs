/*
 * Starts the game as the engine would: builds the scene, then runs frames and reads one command a
 * line from stdin: frames N, key NAME, drag X0 Y0 X1 Y1, tap PATH, suspend, resume, show, quit.
 * "--config Testing" builds the testing configuration.
 */
using System;
using System.Linq;
using DiscoDave;
using FENBENOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var config = Array.IndexOf(args, "--config");
			if (config >= 0)
			{
				GameScene.Config = Enum.Parse<BuildConfigType>(args[config + 1]);
			}
			Start();

			string line;
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				Run(line);
			}
		}

		public static void Start()
		{
			SceneManager.Builder = index => GameScene.Build();
			Engine.Load(GameScene.Build);
			Engine.Step();
		}

		public static void Run(string line)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
				case "frames":
					Frames(int.Parse(words[1]));
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(words[1]));
					Frames(1);
					break;
				case "drag":
					var from = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
					var to = new Vector3(float.Parse(words[3]), float.Parse(words[4]), 0);
					for (var step = 0; step <= 5; step++)
					{
						Input.SetMouse(from + (to - from) * (step / 5f), true);
						Frames(1);
					}
					Input.SetMouse(to, false);
					Frames(1);
					break;
				case "tap":
					var target = GameObject.Find(words[1]);
					var button = target == null ? null : target.GetComponent<Button>();
					if (button == null || !button.interactable)
					{
						Debug.Log("can't tap " + words[1]);
						break;
					}
					button.onClick.Invoke();
					Frames(1);
					break;
				case "suspend":
					Engine.Broadcast("OnApplicationFocus", false);
					Engine.Broadcast("OnApplicationPause", true);
					Frames(1);
					break;
				case "resume":
					Engine.Broadcast("OnApplicationPause", false);
					Engine.Broadcast("OnApplicationFocus", true);
					Frames(1);
					break;
				case "show":
					Show();
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Debug.Log("unknown command: " + line);
					break;
			}
		}

		static void Frames(int count)
		{
			for (var i = 0; i < count; i++)
			{
				Engine.Step();
			}
		}

		/// <summary>The stand-in for looking at the screen: visible panels, every shown text, then the floor during a round.</summary>
		static void Show()
		{
			var canvas = GameObject.Find("Canvas");
			var screens = canvas.GetComponentsInChildren<IScreen>().Select(screen => ((Component)screen).name);
			Debug.Log("screens: " + string.Join(", ", screens));
			foreach (var text in canvas.GetComponentsInChildren<Text>())
			{
				Debug.Log(Path(text.transform) + ": " + text.text.Replace("\n", " "));
			}
			var board = UnityEngine.Object.FindObjectOfType<Board>();
			if (board != null)
			{
				// Far row first, as the floor lies ahead of the player; [ ] marks Dave's tile.
				var dave = UnityEngine.Object.FindObjectOfType<Character>();
				for (var z = Board.SIZE - 1; z >= 0; z--)
				{
					var row = Enumerable.Range(0, Board.SIZE).Select(x => dave != null && dave.X == x && dave.Z == z ? "[" + board.ColorAt(x, z) + "]" : board.ColorAt(x, z).ToString());
					Debug.Log("floor: " + string.Join(" ", row));
				}
				Debug.Log("target: " + board.TargetColor);
			}
		}

		static string Path(Transform transform)
		{
			return transform.parent == null ? transform.gameObject.name : Path(transform.parent) + "/" + transform.gameObject.name;
		}
	}
}
