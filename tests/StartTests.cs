using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest {

	[Fact]
	public void ExampleTypesTheObjectiveThenShowsWhatOkOpened() {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Program.Main(new[] { "3" });
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Contains("There seems to be a hostage situation. Take control and rescue.\nOK showed the controls: Fire, Reload", output.ToString().Replace("\r", ""));
	}
}
