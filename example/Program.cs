using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: boots the splash scene as the player does at launch, then plays typed commands
/// until quit or the end of input.
/// </summary>
public static class Program
{
	const string Commands = "look, wait S, click NAME, quit";

	static void Main ()
	{
		Scenes.Register ();
		Engine.Boot ("splash");
		Console.WriteLine ("commands: " + Commands);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds;
			if (words.Length == 0) {
				continue;
			} else if (words.Length == 1 && words [0] == "quit") {
				return;
			} else if (words.Length == 1 && words [0] == "look") {
				Console.Write (Engine.Look ());
			} else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0) {
				Engine.Run (seconds);
			} else if (words.Length == 2 && words [0] == "click") {
				if (!Engine.Click (words [1])) {
					Console.WriteLine ("no active object is named " + words [1]);
				}
			} else {
				Console.WriteLine ("unknown command: " + line.Trim () + " (" + Commands + ")");
			}
		}
	}
}
