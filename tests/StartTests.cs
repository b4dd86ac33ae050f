/*
 * Checks the entry points and small scene scripts: the console example run through Program.Main,
 * the splash, the loading screen, the per-level camera clip planes and a few animation starters.
 * Each test builds its objects with Add or a started scene and advances the host clock before
 * asserting.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameplayScene;

public class StartTests : SceneTest {

	[Fact]
	public void ExampleTypesTheObjectiveThenShowsWhatOkOpened() {
		// Console output is restored in finally so a failing Main cannot leave it redirected for
		// later tests; carriage returns are stripped so the match holds with either line ending.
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

	[Fact]
	public void SplashPlaysTheMovieThenLoadsTheMenu() {
		Add<SplashVideo>("Splash", null);
		Host.Step();
		Assert.NotNull(Handheld.moviePlayed);
		Assert.Equal(1, MyGameConstants.sceneToLoad);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LoadingScreenHoldsTheSceneBackUntilLoadScene() {
		// Level 2 is requested within a second but not activated; LoadScene lets it finish on the
		// next frame.
		MyGameConstants.sceneToLoad = 2;
		LaunchScene launch = Add<LaunchScene>("Loading", null);
		Host.Run(1);
		Assert.Equal(2, Application.loading.level);
		Assert.Equal(0, Application.loadedLevel);
		launch.LoadScene();
		Host.Step();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ClipPlanesDependOnTheLevel() {
		// Each call sets the level, adds a camera with FarNearSettings and steps once; level 7
		// gets near 0.03, levels 12 and 14 get far 40, and level 5 keeps 0.3 and 1000.
		Func<int, Camera> cameraOnLevel = level => {
			MyGameConstants.currentLevel = level;
			Camera camera = Add<Camera>("Main Camera", null);
			camera.gameObject.AddComponent<FarNearSettings>();
			Host.Step();
			return camera;
		};
		Camera seven = cameraOnLevel(7), twelve = cameraOnLevel(12), fourteen = cameraOnLevel(14), other = cameraOnLevel(5);
		Assert.Equal((0.03f, 1000f), (seven.nearClipPlane, seven.farClipPlane));
		Assert.Equal((0.3f, 40f), (twelve.nearClipPlane, twelve.farClipPlane));
		Assert.Equal(40f, fourteen.farClipPlane);
		Assert.Equal((0.3f, 1000f), (other.nearClipPlane, other.farClipPlane));
	}

	[Fact]
	public void SceneAnimationsPlay() {
		Enemy_Hostage_Script enemy = Add<Enemy_Hostage_Script>("Enemy", null);
		Animation walk = Add<Animation>("Body", enemy.transform);
		TrainMovingEffect train = Add<TrainMovingEffect>("Train", null);
		Animation brick1 = Add<Animation>("Brick1", null), brick2 = Add<Animation>("Brick2", null);
		train.brick1 = brick1.gameObject;
		train.brick2 = brick2.gameObject;
		// The logo does not play on its own, only after PlayFurtherAnimation.
		PlayAnimation menu = Add<PlayAnimation>("Menu", null);
		Animation logo = Add<Animation>("Logo", null);
		menu.logo = logo.gameObject;
		Host.Step();
		Assert.Equal(new[] { "walk" }, walk.played);
		Assert.True(brick1.isPlaying && brick2.isPlaying);
		Assert.False(logo.isPlaying);
		menu.PlayFurtherAnimation();
		Assert.True(logo.isPlaying);
	}
}
