using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins keep the scene in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared scene, with the constants the menu sets at their first values.
/// </summary>
public abstract class SceneTest {

	protected SceneTest() {
		Host.Clear();
		MyGameConstants.sceneToLoad = 0;
		MyGameConstants.currentLevel = 0;
		MyGameConstants.takeToWeaponSelection = 0;
		MyGameConstants.isJoystick = false;
		MyGameConstants.shouldSkip = false;
	}

	/// <summary>
	/// The gameplay scene after its first frame, which runs every Awake and Start.
	/// </summary>
	protected static GameplayScene Started() {
		GameplayScene scene = new GameplayScene();
		Host.Step();
		return scene;
	}

	/// <summary>
	/// How many times the effects source played the named clip.
	/// </summary>
	protected static int Played(GameplayScene scene, string clip) {
		return scene.sound.fxSource.shots.Count(s => s.clip.name == clip);
	}
}
