// The start: does Unity's part and no more. It loads the first scene, "Loader", with what the scene
// holds (host/FirstScene.cs), runs the player loop until the title is up, and takes the player's
// taps from standard input:
//   send PATH METHOD [ARG]   a tap as NGUI delivers it: METHOD sent to the object at PATH
//   wait SECONDS             runs the loop for that much game time
//   quit                     ends
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		FirstScene.Load();
		FirstScene.ShowTitle();
		string lLine;
		while ((lLine = Console.ReadLine()) != null)
		{
			string[] lWords = lLine.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0)
			{
				continue;
			}
			if (lWords[0] == "quit")
			{
				break;
			}
			if (lWords[0] == "wait" && lWords.Length == 2)
			{
				Player.Run(float.Parse(lWords[1], CultureInfo.InvariantCulture));
			}
			else if (lWords[0] == "send" && lWords.Length >= 3)
			{
				FirstScene.Tap(lWords[1], lWords[2], lWords.Length > 3 ? lWords[3] : null);
				Player.Step();
			}
			else
			{
				Console.Error.WriteLine("? " + lLine);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}
}
