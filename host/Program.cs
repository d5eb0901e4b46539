// Starts the game in the menu, then runs one command a line from standard input until `quit` or the end of input.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Console.Write(HostApp.Boot());
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
			Console.Write(HostApp.Run(line));
		// The end of input quits as the application does: OnApplicationQuit, then PlayerPrefs written.
		if (!Engine.Quitting)
			Console.Write(HostApp.Run("quit"));
	}
}
