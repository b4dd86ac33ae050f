// Starts the gameplay scene as the engine and the menu would, for the level given as the first argument
// (0 when none): prints the level's objective as it is typed, then taps OK and prints what that opened.
using System;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		// What the menu sets before it loads the gameplay scene.
		MyGameConstants.currentLevel = args.Length > 0 ? int.Parse(args[0]) : 0;
		MyGameConstants.sceneToLoad = 2;
		GameplayScene scene = new GameplayScene();
		Host.Step();

		// As the level's start does.
		scene.ui.showObjectiveDialogue();
		Console.Write("Objective: ");
		int typed = 0;
		for (int frame = 0; frame < 5000 && !scene.ui.okButton.activeSelf; frame++) {
			Host.Step();
			Console.Write(scene.ui.objText.text.Substring(typed));
			typed = scene.ui.objText.text.Length;
		}
		Console.WriteLine();

		scene.ui.okButtonClicked();
		Host.Step();
		if (scene.ui.controlsSelection.activeSelf)
			Console.WriteLine("OK opened the controls-selection dialog");
		else
			Console.WriteLine("OK showed the controls: " + string.Join(", ", scene.ShownControls()));
		Console.WriteLine("Criminals: " + scene.ui.criminalCount.text);
	}
}
