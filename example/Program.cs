// The host's part in Unity's place: starts the game at its splash and feeds it keyboard and mouse input read from
// standard input, one command a line (see the README). Scene loads, messages and sounds appear as they happen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Add();
Host.LoadScene("Splash");
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "press": foreach (string key in words.Skip(1)) Host.Press(Enum.Parse<KeyCode>(key, true)); break;
			case "release": foreach (string key in words.Skip(1)) Host.Release(Enum.Parse<KeyCode>(key, true)); break;
			case "mouse": Host.Mouse(float.Parse(words[1]), float.Parse(words[2])); break;
			case "click": Host.Click(); break;
			case "wait": Host.Run(int.Parse(words[1])); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: press KEY..., release KEY..., mouse X Y, click, wait N, show"); break;
		}
	}
	catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
	{
		Console.WriteLine($"can't read '{line}': {e.Message}");
	}
}

static void Show()
{
	foreach (GameObject shown in Host.Objects)
	{
		string text = shown.name + " " + shown.transform.position;
		SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.enabled) text += $" sprite '{sprite.sprite.name}' alpha {sprite.color.a:0.##}";
		TextMesh mesh = shown.GetComponent<TextMesh>();
		if (mesh != null) text += $" text '{mesh.text}'";
		Animator animator = shown.GetComponent<Animator>();
		if (animator != null) text += " state " + Host.State(animator);
		Console.WriteLine(text);
	}
	Console.WriteLine($"time scale {Time.timeScale}, cursor {(Cursor.visible ? "shown" : "hidden")}");
	foreach (var pref in Host.Prefs.OrderBy(p => p.Key)) Console.WriteLine($"pref '{pref.Key}' = {pref.Value}");
}
