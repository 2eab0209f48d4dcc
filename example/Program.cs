/*
 * Plays one scripted run of the game: it registers the scene builders, loads the menu, and from
 * then on only taps objects by name, presses buttons and runs engine time, reading labels back
 * with GameObject.Find. A scene change takes effect only inside Engine.Run, because LoadLevel
 * waits for the end of a frame, so every tap is followed by at least one frame before the next
 * scene's objects are looked up. Text gives an empty string for a label that is not found or whose
 * text is null, and the match loop relies on that to tell whether a message is showing. The exit
 * code is 1 when any script threw during the run.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: hosts the game's scenes in the stand-in engine and plays them as a player would,
/// printing what the player reads. The game's own scripts move from scene to scene.
/// </summary>
static class Program
{
	static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Menu");
		Engine.Run(1.1f);
		ShowGroup();
		Tap("groupbt");
		ShowGroup();
		Tap("image2");
		Engine.Run(0.1f);
		Say(Text("name1") + " " + Text("Versus") + " " + Text("name2"));
		Engine.Run(1f);

		string shown = null;
		// Samples the match once per engine second for 68 seconds. A message is printed whenever
		// the shown line changes; the clock is printed only when it changes and its text ends in
		// 0, which keeps the output to one clock line in ten.
		for (int second = 0; second < 68; second++)
		{
			string message = Text("level").Replace("\n", " ");
			string clock = Text("time");
			string line = message != "" ? message : "clock " + clock;
			if (line != shown && (message != "" || clock.EndsWith("0")))
			{
				Say(line);
			}
			// Updated even when nothing was printed, so a message that stays up for several
			// seconds prints once.
			shown = line;
			Engine.Run(1f);
		}
		Say("money " + GameManager.me.money);

		// A main menu would open the car selection.
		Application.LoadLevel("CarSelect");
		Engine.Run(1.1f);
		ShowCar();
		Tap("droite");
		ShowCar();
		Engine.Run(0.3f);
		Tap("gauche");
		ShowCar();
		Engine.Run(0.3f);
		Tap("buy");
		ShowCar();
		Tap("Start");
		Engine.Run(0.5f);
		string open = "", locked = "";
		// A level counts as locked while an active object named cadena sits under the object named
		// by its number; Find skips hidden objects, so a hidden cadena counts as open.
		for (int n = 1; n <= 30; n++)
		{
			if (GameObject.Find(n + "/cadena") == null)
			{
				open += " " + n;
			}
			else
			{
				locked += " " + n;
			}
		}
		Say("open" + open + ", locked" + locked);
		Tap("1");
		Engine.Run(0.1f);
		Say("light " + GameObject.Find("light").GetComponent<Light>().color + ", fog " + RenderSettings.fogColor);
		control controls = GameObject.Find("controls").GetComponent<control>();
		EasyButton haut = GameObject.Find("haut").GetComponent<EasyButton>();
		haut.Press();
		Engine.Run(0.1f);
		Say("haut held: vertical " + controls.vertical + ", horizontal " + controls.horizontal);
		haut.Release();
		// Run rounds seconds divided by Step, so this is exactly one frame.
		Engine.Run(Engine.Step);
		Say("haut released: vertical " + controls.vertical);
		EasyButton back = GameObject.Find("back").GetComponent<EasyButton>();
		back.Press();
		back.Release();
		Engine.Run(1.1f);
		ShowGroup();
		// A script that threw on the way fails the start.
		Environment.ExitCode = Engine.Errors.Count == 0 ? 0 : 1;
	}

	static void Say(string line) { Console.WriteLine("[" + Application.loadedLevelName + "] " + line); }

	static string Text(string name)
	{
		GameObject label = GameObject.Find(name);
		// Concatenating with "" turns a null Text into an empty string as well.
		return label == null ? "" : "" + label.GetComponent<EasyFontTextMesh>().Text;
	}

	static void Tap(string name)
	{
		Say("tap " + name);
		EasyTouch.Tap(GameObject.Find(name));
		// One frame lets a LoadLevel asked for by the tap take effect before the caller's next
		// Find.
		Engine.Run(Engine.Step);
	}

	static void ShowGroup()
	{
		string teams = "";
		for (int z = 1; z <= 4; z++)
		{
			teams += ", " + Text("name" + z) + " " + Text("speed" + z) + " " + Text("cost" + z);
		}
		Say(Text("group") + teams);
	}

	static void ShowCar()
	{
		// Find sees only active objects, so these tell whether the buy and Start buttons are
		// showing, not whether they exist.
		bool canBuy = GameObject.Find("buy") != null, owned = GameObject.Find("Start") != null;
		Say("money '" + Text("money") + "', " + Text("name") + ", " + Text("cost") + (canBuy ? ", buy" : ", no buy button") + (owned ? ", Start" : ""));
	}
}
