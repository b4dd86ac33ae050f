/*
 * Builds level scripts by hand around GameObjects made with Add and checks their timed behaviour
 * by advancing the host clock with Host.Run and Host.Step. The HostageLevel helper wires a hostage
 * level to the started scene's game handler and UI, and its tests follow the countdown from the OK
 * button to either the criminal's death or the time running out. The other tests drive the intro
 * cutscene, enemy activation, a friend following the player and a floor trigger, mostly by sending
 * OnTriggerEnter, OnTriggerExit and OnTriggerStay messages with colliders in place of physics
 * contacts.
 */
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;
using static GameplayScene;

public class LevelTests : SceneTest {

	/// <summary>
	/// The hostage gets an Animator and the criminal both an AI and an Animation, which the tests
	/// read later; the level is not stepped here, so the caller can change fields such as
	/// currentLevelTime before its first frame.
	/// </summary>
	static HostageLevel HostageLevel(GameplayScene scene) {
		HostageLevel level = Add<HostageLevel>("HostageLevel", null);
		level.hostage = Add<Animator>("Hostage", null).gameObject;
		level.criminal = Add<AI>("Criminal", null).gameObject;
		level.criminal.AddComponent<Animation>();
		level.gameHandler = scene.gameHandler;
		level.uiHandlerScript = scene.ui;
		return level;
	}

	[Fact]
	public void HostageLevelCountsDownUntilTheCriminalDies() {
		// On level 3, after 1.1 seconds control 4 is hidden, the timer image shows, the criminal's
		// AI is off while its Animation plays, and the time limit stands at 40.
		MyGameConstants.currentLevel = 3;
		GameplayScene scene = Started();
		HostageLevel level = HostageLevel(scene);
		Animation criminal = level.criminal.GetComponent<Animation>();
		Host.Run(1.1f);
		Assert.Equal((false, true), (scene.ui.controls[4].activeSelf, scene.ui.timerImage.activeSelf));
		Assert.False(level.criminal.GetComponent<AI>().enabled);
		Assert.True(criminal.isPlaying);
		Assert.Equal(40f, level.currentLevelTime);

		// The countdown starts at OK: 40 minus 10.5 seconds is 29.5, shown as 00:29, and once the
		// criminal dies the text stays at that value.
		scene.ui.okButtonClicked();
		Host.Run(10.5f);
		Assert.Equal("00:29", scene.gameHandler.timeText.text);
		level.CriminalDied();
		Host.Run(1);
		Assert.Equal("00:29", scene.gameHandler.timeText.text);
		// The criminal's death sets the hostage Animator's flag, queues Death_3, brings control 4
		// back and hides the timer.
		Assert.True(level.hostage.GetComponent<Animator>().GetBool("flag"));
		Assert.Equal(new[] { "Death_3" }, criminal.queued);
		Assert.Equal((true, false), (scene.ui.controls[4].activeSelf, scene.ui.timerImage.activeSelf));

		// When the hostage dies, the criminal's animation stops and Fire is the last one queued.
		level.HostageDied();
		Assert.False(criminal.isPlaying);
		Assert.Equal("Fire", criminal.queued.Last());
	}

	[Fact]
	public void TimeUpFailsLevelsThreeAndEightOnce() {
		MyGameConstants.currentLevel = 8;
		GameplayScene scene = Started();
		HostageLevel level = HostageLevel(scene);
		// Level 8 with 2 seconds left fails 2.1 seconds after OK with the time-up text, and two
		// more seconds still give only one LevelFail sound.
		level.currentLevelTime = 2;
		scene.ui.okButtonClicked();
		Host.Run(2.1f);
		Assert.True(scene.gameHandler.isLevelFailed);
		Assert.Equal("You were supposed to rescue hostage in given time", scene.ui.levelFailText.text);
		Host.Run(2);
		Assert.Equal(1, Played(scene, "LevelFail"));

		Host.Clear();
		// Level 5 gets no countdown: the time stays at 40 and the timer text stays empty.
		MyGameConstants.currentLevel = 5;
		scene = Started();
		level = HostageLevel(scene);
		scene.ui.okButtonClicked();
		Host.Run(2);
		Assert.Equal(40f, level.currentLevelTime);
		Assert.Equal("", scene.gameHandler.timeText.text);
	}

	[Fact]
	public void PanicSceneDrivesTheCopCarThenHandsOverToThePlayer() {
		// Every cutscene object is built here, with the main camera off and the effects hidden, so
		// each switch can be seen.
		PanicScene panic = Add<PanicScene>("PanicScene", null);
		panic.fpsPlayerHandler = Add<FPSPlayer>("Player", null);
		panic.uiHandler = Add<UIHandler>("Canvas", null);
		panic.uiHandler.gpControls = new GameObject("Controls");
		panic.uiHandler.touchZone = new GameObject("TouchZone");
		panic.mainCamTransform = Add<Camera>("Main Camera", null).transform;
		panic.mainCamTransform.GetComponent<Camera>().enabled = false;
		panic.animatedCamera = Add<Camera>("Animated Camera", null).transform;
		splineMove path = Add<splineMove>("CopCar", null);
		path.waypoints = new[] { new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
		panic.copCar = path.gameObject;
		panic.copCar.AddComponent<Animation>();
		panic.cop = Add<Animation>("Cop", null).gameObject;
		panic.explosionInCar = new GameObject("Explosion");
		panic.fireInCar = new GameObject("Fire");
		panic.smokeOfFire = new GameObject("Smoke");
		foreach (GameObject effect in new[] { panic.explosionInCar, panic.fireInCar, panic.smokeOfFire })
			effect.SetActive(false);
		panic.carOpenDoorAnim = "OpenDoor";
		panic.copOutAnim = "CopOut";

		// The first frame hides the crosshair and both control groups.
		Host.Step();
		Assert.False(panic.fpsPlayerHandler.crosshairEnabled);
		Assert.False(panic.uiHandler.gpControls.activeSelf || panic.uiHandler.touchZone.activeSelf);
		// After one second the car is at z 5.1, about halfway to its first waypoint at z 10.
		Host.Run(1);
		Assert.Equal(5.1f, path.transform.position.z, 3);
		// The explosion appears between 4.9 and 5.02 seconds, and fire and smoke by 5.14, when the
		// car stands at the last waypoint (10, 0, 10).
		Host.Run(3.9f);
		Assert.False(panic.explosionInCar.activeSelf);
		Host.Run(0.12f);
		Assert.Equal((true, false), (panic.explosionInCar.activeSelf, panic.fireInCar.activeSelf));
		Host.Run(0.12f);
		Assert.True(panic.fireInCar.activeSelf && panic.smokeOfFire.activeSelf);
		Assert.Equal((10f, 10f), (path.transform.position.x, path.transform.position.z));

		// Arrival opens the door at once, the cop's exit plays 0.2 seconds later, and between 3.1
		// and 3.3 seconds after arrival the cop hides, the main camera replaces the animated one
		// and the crosshair and controls return.
		panic.CarReachedAtSPot();
		Assert.Equal(new[] { "OpenDoor" }, panic.copCar.GetComponent<Animation>().played);
		Host.Run(0.2f);
		Assert.Equal(new[] { "CopOut" }, panic.cop.GetComponent<Animation>().played);
		Host.Run(2.9f);
		Assert.True(panic.cop.activeSelf);
		Host.Run(0.2f);
		Assert.Equal((true, false, false), (panic.mainCamTransform.GetComponent<Camera>().enabled, panic.animatedCamera.GetComponent<Camera>().enabled, panic.cop.activeSelf));
		Assert.True(panic.fpsPlayerHandler.crosshairEnabled);
		Assert.True(panic.uiHandler.gpControls.activeSelf && panic.uiHandler.touchZone.activeSelf);
	}

	[Fact]
	public void PlayerEnteringFirstActivatesTheEnemies() {
		// Only a collider tagged Player activates the enemies, and only on its first entry: an
		// enemy switched off again stays off after a second entry.
		ActivateEnemy trigger = Add<ActivateEnemy>("Trigger", null);
		trigger.enemies = new List<GameObject> { new GameObject("Enemy 1"), new GameObject("Enemy 2") };
		trigger.enemies.ForEach(enemy => enemy.SetActive(false));
		Collider player = Add<Collider>("Player", null), friend = Add<Collider>("Friend", null);
		player.tag = "Player";
		Host.Step();
		trigger.gameObject.SendMessage("OnTriggerEnter", friend);
		Assert.DoesNotContain(trigger.enemies, enemy => enemy.activeSelf);
		trigger.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.All(trigger.enemies, enemy => Assert.True(enemy.activeSelf));
		trigger.enemies[0].SetActive(false);
		trigger.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.False(trigger.enemies[0].activeSelf);
	}

	[Fact]
	public void FriendFollowsThePlayerUntilNearIt() {
		// With the player 20 units away and minRunningDistance 10, the friend runs 4 units in one
		// second; at 5 units away it walks.
		FollowPlayer follow = Add<FollowPlayer>("Friend", null);
		AI ai = follow.gameObject.AddComponent<AI>();
		follow.player_ = new GameObject("Player").transform;
		follow.player_.position = new Vector3(0, 0, 20);
		follow.minRunningDistance = 10;
		Collider playerPos = Add<Collider>("PlayerPos", null);
		playerPos.tag = "PlayerPos";
		Host.Run(1);
		Assert.Equal(ai.runSpeed, ai.speedAmt);
		Assert.Equal(4f, follow.transform.position.z, 3);
		follow.transform.position = new Vector3(0, 0, 15);
		Host.Step();
		Assert.Equal(ai.walkSpeed, ai.speedAmt);

		// After entering a PlayerPos trigger, nearPlayer is still false at 1.9 seconds; after
		// leaving it, the friend holds still for 1.9 seconds and has moved on by 2.1.
		follow.gameObject.SendMessage("OnTriggerEnter", playerPos);
		Host.Run(1.9f);
		Assert.False(follow.nearPlayer);
		Host.Run(0.2f);
		float z = follow.transform.position.z;
		follow.gameObject.SendMessage("OnTriggerExit", playerPos);
		Host.Run(1.9f);
		Assert.Equal(z, follow.transform.position.z);
		Host.Run(0.2f);
		Assert.True(follow.transform.position.z > z);
	}

	[Fact]
	public void FloorShowsWhileSomethingIsInTheTrigger() {
		// The floor shows on enter, hides on exit, and shows again from a stay message alone.
		floorHandler trigger = Add<floorHandler>("FloorTrigger", null);
		trigger.floor = new GameObject("Floor");
		trigger.floor.SetActive(false);
		Collider player = Add<Collider>("Player", null);
		Host.Step();
		trigger.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.True(trigger.floor.activeSelf);
		trigger.gameObject.SendMessage("OnTriggerExit", player);
		Assert.False(trigger.floor.activeSelf);
		trigger.gameObject.SendMessage("OnTriggerStay", player);
		Assert.True(trigger.floor.activeSelf);
	}
}
