// Starts the game: builds the scene, then reads one command a line, runs its frames and prints a status line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	// The number of frames in word at of a line, one when the line stops before it.
	static int frames(string[] w, int at)
	{
		return w.Length > at ? int.Parse(w[at], CultureInfo.InvariantCulture) : 1;
	}

	public static void Main()
	{
		Scene.Build();
		const string commands = "commands: wait N, left N, right N, tilt X N, space, escape, touch NAME [N] [DX], quit";
		Console.WriteLine(commands);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// A line that lacks the word its command needs, or whose number doesn't read, gets the command list.
			try {
				switch (w[0]) {
				case "wait": Scene.Run(frames(w, 1)); break;
				case "left": Scene.Hold(KeyCode.LeftArrow, frames(w, 1)); break;
				case "right": Scene.Hold(KeyCode.RightArrow, frames(w, 1)); break;
				case "tilt": Scene.Tilt(float.Parse(w[1], CultureInfo.InvariantCulture), frames(w, 2)); break;
				case "space": Input.released.Add(KeyCode.Space); Scene.Run(1); break;
				case "escape": Scene.Hold(KeyCode.Escape, 1); break;
				case "touch":
					if (GameObject.Find(w[1]) == null) Console.WriteLine("nothing named " + w[1] + " shows");
					else Scene.Touch(w[1], frames(w, 2), w.Length > 3 ? float.Parse(w[3], CultureInfo.InvariantCulture) : 0);
					break;
				case "quit": return;
				default: Console.WriteLine("unknown command"); continue;
				}
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
				Console.WriteLine(commands);
				continue;
			}
			Console.WriteLine(Scene.Status());
		}
	}
}
