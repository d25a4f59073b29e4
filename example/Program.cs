// Starts the game: builds the scene, then reads one command a line, runs its frames and prints a status line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Console.WriteLine("commands: wait N, left N, right N, tilt X N, space, escape, touch NAME [N], quit");
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			int n = w.Length > 1 && int.TryParse(w[w.Length - 1], out n) ? n : 1;
			switch (w[0]) {
			case "wait": Scene.Run(n); break;
			case "left": Scene.Hold(KeyCode.LeftArrow, n); break;
			case "right": Scene.Hold(KeyCode.RightArrow, n); break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), 0, 0);
				Scene.Run(n);
				Input.acceleration = Vector3.zero;
				break;
			case "space": Input.released.Add(KeyCode.Space); Scene.Run(1); break;
			case "escape": Scene.Hold(KeyCode.Escape, 1); break;
			case "touch":
				if (GameObject.Find(w[1]) == null) Console.WriteLine("nothing named " + w[1] + " shows");
				else Scene.Touch(w[1], w.Length > 2 ? n : 1);
				break;
			case "quit": return;
			default: Console.WriteLine("unknown command"); continue;
			}
			Console.WriteLine(Scene.Status());
		}
	}
}
