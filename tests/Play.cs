using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game, as the example builds it, with empty PlayerPrefs (unless kept from the
/// last start), an unpaid store and the console captured.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly GameScene Scene;
	public readonly CommandRunner Runner;
	readonly StringWriter mOutput = new StringWriter();
	readonly TextWriter mConsole = Console.Out;

	public Play(bool keepPlayerPrefs = false, int width = 1024, int height = 768)
	{
		EngineStandIn.Reset(keepPlayerPrefs);
		NativeBridge.Store.AnswerPaidForTest(false);
		Screen.SetResolution(width, height, true);
		Console.SetOut(mOutput);
		Scene = new GameScene();
		Runner = new CommandRunner(Scene);
		CommandRunner.Frames(2);
	}

	public string Output { get { return mOutput.ToString(); } }
	public string ScreenName { get { return Scene.Screens.mcurGUIItemsManager.name.Replace("(Clone)", ""); } }
	public string[] Boards { get { return Scene.Boards.Select(b => b.CurrentItermName()).ToArray(); } }
	public int Left { get { return int.Parse(Scene.CountText.text); } }
	public int TimeLeft { get { return int.Parse(Scene.TimeText.text); } }

	public int Count(string line)
	{
		return Output.Split('\n').Count(l => l.Trim() == line);
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
			Runner.Run(command);
	}

	// An object of the current screen, shown or not.
	public GameObject Item(string name)
	{
		return CommandRunner.Under(Scene.Screens.mcurGUIItemsManager.transform).First(t => t.name == name).gameObject;
	}

	public Id Thing(string name)
	{
		return Scene.Manager.CurrentlevelPrefab.transform.Cast<Transform>().Select(t => t.GetComponent<Id>()).First(i => i.getID() == name);
	}

	public Vector3 Point(string name)
	{
		return Scene.MainCamera.WorldToScreenPoint(Thing(name).transform.position);
	}

	// From the main menu into a round: the countdown, then the instruction page where it shows.
	public void StartRound(string room)
	{
		Do("tap Play", "tap " + room, "wait 1.6");
		if (ScreenName == "GuiInstruction")
			Do("tap Start");
	}

	// Finds each name the boards show until the round ends.
	public void FinishRound()
	{
		string name;
		while (ScreenName == "GuiGamePlay" && (name = Boards.FirstOrDefault(n => n != "-" && n != "")) != null)
			Do("find " + name);
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
		NativeBridge.Store.AnswerPaidForTest(false);
	}
}
