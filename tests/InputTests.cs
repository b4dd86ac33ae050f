/*
 * Drives the gameplay scene's InputControl and FPSPlayer through frames and checks the flags and
 * values they report. Each test takes a fresh scene from Started, sets the on-screen stick fields
 * or entries in Input.axes and Input.buttons, or calls the button handlers, then advances with
 * Host.Step before asserting. Axis and button entries stay set across frames until they are
 * removed, so a test removes one source before trying the next. MyGameConstants.isJoystick picks
 * between the stick and the buttons for movement, and the player's restarting flag stops input
 * from being read.
 */
using CnControls;
using UnityEngine;
using Xunit;
using static GameplayScene;

public class InputTests : SceneTest {

	[Fact]
	public void MovementComesFromTheJoystickOrTheButtonsPlusTheGamepad() {
		GameplayScene scene = Started();
		InputControl input = scene.input;
		SimpleJoystick stick = input.joystickValue;
		// With isJoystick set, the stick reading (-0.3, 0.9) holds left, forward and sprint, and
		// moveX and moveY come out as -1 and 1, so the stick's direction, not its size, sets them
		// here.
		MyGameConstants.isJoystick = true;
		stick.horizontalJoyStick_Movement = -0.3f;
		stick.verticalJoyStick_Movement = 0.9f;
		Host.Step();
		Assert.Equal((true, false, true, false, true), (input.leftHold, input.rightHold, input.forwardHold, input.backHold, input.sprintHold));
		Assert.Equal((-1f, 1f), (input.moveX, input.moveY));

		// The stick now points right and back. Joystick Move X at 0.625 lifts moveX from the
		// stick's 1 to 1.5, and vertical -0.5 holds back and gives moveY -1 but no sprint.
		stick.horizontalJoyStick_Movement = 0.25f;
		stick.verticalJoyStick_Movement = -0.5f;
		Input.axes["Joystick Move X"] = 0.625f;
		Host.Step();
		Assert.Equal((false, true, false, true, false), (input.leftHold, input.rightHold, input.forwardHold, input.backHold, input.sprintHold));
		Assert.Equal((1.5f, -1f), (input.moveX, input.moveY));
		// Vertical 0.5 holds forward without sprint, so sprint needs more than 0.5, as the earlier
		// 0.9 had; the gamepad axis at 0.2 adds nothing to moveX.
		stick.verticalJoyStick_Movement = 0.5f;
		Input.axes["Joystick Move X"] = 0.2f;
		Host.Step();
		Assert.Equal((true, false, 1f, 1f), (input.forwardHold, input.sprintHold, input.moveX, input.moveY));

		// joystickUp clears every direction flag and zeroes both move values even though the
		// stick's movement fields still hold their last reading.
		stick.joystickUp = true;
		Host.Step();
		Assert.Equal((false, false, false, false, 0f, 0f), (input.leftHold, input.rightHold, input.forwardHold, input.backHold, input.moveX, input.moveY));

		// With isJoystick off the button handlers drive movement: left together with back gives
		// moveX 0 and moveY -1, and pressing forward on top of back turns moveY to 1.
		MyGameConstants.isJoystick = false;
		input.left_button_Down();
		input.back_button_Down();
		Host.Step();
		Assert.Equal((0f, -1f), (input.moveX, input.moveY));
		input.forward_button_Down();
		Host.Step();
		Assert.Equal(1f, input.moveY);
	}

	[Fact]
	public void LookZoomDpadAndReloadAreReadUnlessRestarting() {
		GameplayScene scene = Started();
		InputControl input = scene.input;
		// Mouse X passes through as lookX 2, while Joystick Look Y -0.625 becomes lookY -0.3 once
		// rounded to four places, so the gamepad look axis is not copied straight through.
		Input.axes["Mouse X"] = 2;
		Input.axes["Joystick Look Y"] = -0.625f;
		Host.Step();
		Assert.Equal((2f, -0.3f), (input.lookX, (float)System.Math.Round(input.lookY, 4)));

		Assert.False(input.zoomHold);
		// Zoom is held by a left trigger as low as 0.2, by the Zoom button, or by the on-screen
		// toggle; each source is removed before the next is tried.
		Input.axes["Xbox L Trigger"] = 0.2f;
		Host.Step();
		Assert.True(input.zoomHold);
		Input.axes.Remove("Xbox L Trigger");
		Input.buttons.Add("Zoom");
		Host.Step();
		Assert.True(input.zoomHold);
		Input.buttons.Remove("Zoom");
		// Each zoom_toggle_Pressed flips a latched zoom, so two presses end with zoomHold false.
		input.zoom_toggle_Pressed();
		Host.Step();
		Assert.True(input.zoomHold);
		input.zoom_toggle_Pressed();
		Host.Step();
		Assert.False(input.zoomHold);

		// A d-pad press flag is set only on the first frame a direction is held; the second step
		// keeps the holds but drops the presses.
		Input.axes["Xbox Dpad X"] = 1;
		Input.axes["Xbox Dpad Y"] = -1;
		Host.Step();
		Assert.Equal((true, true, true, true), (input.xboxDpadRightHold, input.xboxDpadRightPress, input.xboxDpadDownHold, input.xboxDpadDownPress));
		Host.Step();
		Assert.Equal((true, false, true, false), (input.xboxDpadRightHold, input.xboxDpadRightPress, input.xboxDpadDownHold, input.xboxDpadDownPress));
		// Reversing both axes moves hold and press to the opposite directions within one frame.
		Input.axes["Xbox Dpad X"] = -1;
		Input.axes["Xbox Dpad Y"] = 1;
		Host.Step();
		Assert.Equal((false, true, true), (input.xboxDpadRightHold, input.xboxDpadLeftHold, input.xboxDpadLeftPress));
		Assert.Equal((false, true, true), (input.xboxDpadDownHold, input.xboxDpadUpHold, input.xboxDpadUpPress));
		Input.axes["Xbox Dpad X"] = 0;
		Input.axes["Xbox Dpad Y"] = 0;
		Host.Step();
		Assert.Equal((false, false, false, false), (input.xboxDpadLeftHold, input.xboxDpadLeftPress, input.xboxDpadUpHold, input.xboxDpadUpPress));

		// reloadPress is still true on the frame after the Reload button is released.
		Input.buttons.Add("Reload");
		Host.Step();
		Input.buttons.Remove("Reload");
		Host.Step();
		Assert.True(input.reloadPress);

		// While the player is restarting, fireNow gives no fireHold and the new Mouse X of 5 is
		// not read, so lookX keeps the 2 from the earlier frame.
		scene.player.restarting = true;
		input.fireNow();
		Input.axes["Mouse X"] = 5;
		Host.Step();
		Assert.False(input.fireHold);
		Assert.Equal(2f, input.lookX);
	}

	[Fact]
	public void OnScreenButtonsSetTheirFlags() {
		// These handlers set their flags without a frame step; holster_weapon toggles, so its
		// second call clears holsterPress.
		InputControl input = Started().input;
		input.fire_gun_down();
		input.sprintButton_Down();
		input.crouch_Button_Down();
		input.holster_weapon();
		input.reload_gun();
		Assert.Equal((true, true, true, true, true), (input.fire_gun_now, input.sprintHold, input.crouchHold, input.holsterPress, input.reloadPress));
		input.fire_gun_up();
		input.sprintButton_Up();
		input.crouch_Button_Up();
		input.holster_weapon();
		Assert.Equal((false, false, false, false), (input.fire_gun_now, input.sprintHold, input.crouchHold, input.holsterPress));
	}

	[Fact]
	public void ChangeWeaponCyclesOwnedGunsAndShowsTheNextOne() {
		// Owning guns 2, 3 and 4 before the scene starts makes change_weapon cycle 2, 3, 4, 1,
		// with only the matching select flag set each time and the button showing the gun that
		// follows.
		PlayerPrefs.SetInt(MyPlayerPrefs.gun2, 1);
		PlayerPrefs.SetInt(MyPlayerPrefs.gun3, 1);
		PlayerPrefs.SetInt(MyPlayerPrefs.gun4, 1);
		InputControl input = Started().input;
		Assert.Equal("Shotgun", input.changeWeaponButton.sprite.name);
		foreach ((int weapon, string next) in new[] { (2, "MP5"), (3, "AK"), (4, "Pistol"), (1, "Shotgun") }) {
			input.change_weapon();
			Assert.Equal(weapon, input.weaponNo);
			Assert.Equal(new[] { weapon == 1, weapon == 2, weapon == 3, weapon == 4 }, new[] { input.selectWeap1Press, input.selectWeap2Press, input.selectWeap3Press, input.selectWeap4Press });
			Assert.Equal(next, input.changeWeaponButton.sprite.name);
		}

		// With only gun 3 owned, gun 2 is skipped: the button first shows MP5, switching goes to
		// 3, and the button then shows Pistol for gun 1.
		Host.Clear();
		PlayerPrefs.SetInt(MyPlayerPrefs.gun3, 1);
		input = Started().input;
		Assert.Equal("MP5", input.changeWeaponButton.sprite.name);
		input.change_weapon();
		Assert.Equal((3, "Pistol"), (input.weaponNo, input.changeWeaponButton.sprite.name));

		// With no extra guns owned, change_weapon stays on 1 and the button has no sprite.
		Host.Clear();
		input = Started().input;
		input.change_weapon();
		Assert.Equal(1, input.weaponNo);
		Assert.Null(input.changeWeaponButton.sprite);
	}

	[Fact]
	public void CrosshairReportsTheNearestCriminalOnTheCentreRay() {
		GameplayScene scene = Started();
		FPSPlayer player = scene.player;
		// A collider named Criminal 2 on layer 13 ten units ahead is reported; a wall on layer 26,
		// 10 or 19 in front of it blocks it, and with the wall behind it the criminal is found
		// again on layer 27.
		Collider criminal = Add<Collider>("Criminal 2", null);
		criminal.gameObject.layer = 13;
		criminal.transform.position = new Vector3(0, 0, 10);
		Host.Step();
		Assert.True(player.crosshairOnEnemy);

		Collider wall = Add<Collider>("Wall", null);
		foreach (int layer in new[] { 26, 10, 19 }) {
			wall.gameObject.layer = layer;
			wall.transform.position = new Vector3(0, 0, 5);
			Host.Step();
			Assert.False(player.crosshairOnEnemy);
			wall.transform.position = new Vector3(0, 0, 15);
			criminal.gameObject.layer = 27;
			Host.Step();
			Assert.True(player.crosshairOnEnemy);
		}

		// Hits that match no rule keep the last answer; no hit at all clears it.
		wall.gameObject.layer = 0;
		criminal.gameObject.layer = 5;
		Host.Step();
		Assert.True(player.crosshairOnEnemy);
		criminal.gameObject.SetActive(false);
		wall.gameObject.SetActive(false);
		Host.Step();
		Assert.False(player.crosshairOnEnemy);

		// The ray follows the camera's forward.
		scene.crossHair.transform.forward = new Vector3(1, 0, 0);
		criminal.gameObject.layer = 13;
		criminal.transform.position = new Vector3(10, 0, 0);
		criminal.gameObject.SetActive(true);
		Host.Step();
		Assert.True(player.crosshairOnEnemy);
	}

	[Fact]
	public void LeanColliderDamagesThePlayerOfTheMainCamera() {
		GameplayScene scene = Started();
		// A CameraKick whose playerObj is the player sits on the crosshair camera, and the lean
		// collider is a child of the player; after one frame, 30 damage leaves the player with 70
		// hit points.
		scene.crossHair.gameObject.AddComponent<CameraKick>().playerObj = scene.player.gameObject;
		LeanColliderDamage lean = Add<LeanColliderDamage>("LeanCollider", scene.player.transform);
		Host.Step();
		lean.ApplyDamage(30);
		Assert.Equal(70f, scene.player.hitPoints);
	}
}
