// The start: plays the host's part. It loads the first scene, then reads a command a line: a button's
// name clicks it on the shown screen, "roll" taps the roller, "tap N" taps die N, "back" presses Escape.
// After each line it runs three seconds of frames and prints what was heard and the shown screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Console.Write(Start());
		// Stops once the game quits or input ends, whichever comes first.
		for (string line; !Host.quit && (line = Console.ReadLine()) != null; ) Console.Write(Run(line));
	}

	public static string Start()
	{
		Scenes.Register();
		return Play(() => Host.Boot(Scenes.kFirst));
	}

	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		// The dice object exists only during play, so "roll" and "tap" work only then; elsewhere
		// the words fall through to the button names.
		GameObject screen = Shown(), dice = GameObject.Find("DiceManager(Clone)");
		if (words[0] == "back") return Play(Host.PressEscape);
		if (words[0] == "roll" && dice != null) return Play(() => Host.Click(GameObject.Find("Roller(Clone)").transform.position));
		int iDie;
		// Dice are numbered from 1 here. A number outside 1 to 6 ends in the error line.
		if (words[0] == "tap" && dice != null && words.Length > 1 && int.TryParse(words[1], out iDie) && iDie >= 1 && iDie <= 6)
			return Play(() => Host.Click(dice.GetComponent<DiceManager>().mgoDiceArray[iDie - 1].transform.position));
		if (screen != null)
			foreach (Transform button in screen.transform)
				if (button.name == words[0] && button.gameObject.activeSelf)
					return Play(() =>
					{
						// The click sound plays before the screen handles the button, so "Sound:
						// Click" shows up in what was heard.
						SoundHandler.Instance.PlayClickSound();
						screen.SendMessage("OnBtnClicked", button.gameObject);
					});
		return "no such command here: " + line + "\n";
	}

	static string Play(Action command)
	{
		TextWriter console = Console.Out;
		StringWriter heard = new StringWriter();
		// Everything printed during the command and its frames, such as sounds and phone requests,
		// ends up in the returned text. The finally block puts the console back even if a step
		// throws.
		Console.SetOut(heard);
		try
		{
			// Each pop-up object is reported once per command even though it stays up for many
			// frames.
			HashSet<GameObject> popUps = new HashSet<GameObject>();
			command();
			// 180 frames is three seconds at 60 frames a second. The loop stops early on quit.
			for (int i = 0; i < 180 && !Host.quit; i++)
			{
				Host.Frame();
				foreach (string name in Scenes.kPopUps)
				{
					GameObject popUp = GameObject.Find(name + "(Clone)");
					if (popUp != null && popUps.Add(popUp)) heard.WriteLine("popup: " + name);
				}
			}
			heard.Write(Describe());
		}
		finally
		{
			Console.SetOut(console);
		}
		return heard.ToString();
	}

	/// <summary>
	/// Returns the first screen in the UIHandler list that has a live copy. Returns null while
	/// there is no UIHandler, as during loading.
	/// </summary>
	static GameObject Shown()
	{
		GameObject ui = GameObject.Find("UIHandler");
		if (ui != null)
			foreach (GameObject screen in ui.GetComponent<UIHandler>()._lsUIList)
			{
				GameObject shown = GameObject.Find(screen.name + "(Clone)");
				if (shown != null) return shown;
			}
		return null;
	}

	static string Describe()
	{
		GameObject screen = Shown(), dice = GameObject.Find("DiceManager(Clone)");
		if (Host.quit || screen == null) return Host.quit ? "quit\n" : "loading\n";
		StringBuilder text = new StringBuilder("== " + screen.name.Replace("(Clone)", "") + "\n"), buttons = new StringBuilder("buttons:");
		foreach (Transform child in screen.transform)
		{
			Text label = child.GetComponent<Text>();
			// Children with a Text are labels, printed only when non-empty and flattened to one
			// line. Active children without a Text are listed as buttons.
			if (label != null && label.text != "") text.Append(child.name + ": " + label.text.Replace("\n", " ") + "\n");
			else if (label == null && child.gameObject.activeSelf) buttons.Append(" " + child.name);
		}
		text.Append(buttons + "\n");
		if (dice != null)
		{
			text.Append("dice (* set aside):");
			foreach (GameObject go in dice.GetComponent<DiceManager>().mgoDiceArray)
			{
				Dice die = go.GetComponent<Dice>();
				// A face below 1 prints as "-", and "*" marks a die that is InTile.
				text.Append(" " + (die.GetDiceNo() < 1 ? "-" : "" + die.GetDiceNo()) + (die.InTile ? "*" : ""));
			}
			text.Append("\n");
		}
		return text.ToString();
	}
}
