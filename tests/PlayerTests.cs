/*
 * Drives the player through Level001 with scripted key holds, mouse looks and frame steps, then
 * checks positions, pose states, controller heights and view transforms. Each test starts with
 * Open, which can take a setup callback that changes the scene or the controller style before
 * play. MovingTests covers movement, poses, view and volumes. InteractingTests covers aiming at
 * and using the door, switch and enemy. HudTests covers health, the flashlight and mouse-look.
 * Expected numbers depend on the Level001 layout.
 */
using UnityEngine;
using Xunit;

public class MovingTests : Play
{
	/// <summary>
	/// Looked up again on every read, so it reports the live transform.
	/// </summary>
	static Vector3 Position => Find("Player").transform.position;

	[Fact]
	public void WalkRunAndJump()
	{
		Open("Level001");
		// Fifty frames of W end at z 2, and the next twenty shifted frames must add another 2, so
		// running covers the same ground in fewer frames.
		Hold(KeyCode.W, 50);
		Assert.Equal(2f, Position.z, 2);
		Input.Press(KeyCode.LeftShift);
		Hold(KeyCode.W, 20);
		Input.Release(KeyCode.LeftShift);
		Assert.Equal(4f, Position.z, 2);
		// A jump must lift the player above y 1.1, and sixty frames later it is back at y 1 and
		// Standing.
		Key(KeyCode.Space);
		Assert.True(Position.y > 1.1f);
		Frames(60);
		Assert.Equal(1f, Position.y, 3);
		Assert.Equal(poseState.Standing, Player.PoseState);
	}

	[Fact]
	public void CtrlCrouchesThenPronesThenStandsAndZStands()
	{
		Open("Level001");
		var body = Get<CharacterController>("Player");
		// Ctrl cycles Crouching, Prone and Standing, with controller heights 1, 0.7 and 2; the
		// prone camera sits near y 0.4.
		Crouch();
		Assert.Equal((poseState.Crouching, 1f), (Player.PoseState, body.height));
		Crouch();
		Assert.Equal((poseState.Prone, 0.7f), (Player.PoseState, body.height));
		Assert.Equal(0.4f, Find("Main Camera").transform.position.y, 1);
		Crouch();
		Assert.Equal((poseState.Standing, 2f), (Player.PoseState, body.height));
		// After a fourth Ctrl crouches again, Z stands the player up within one frame.
		Crouch();
		Key(KeyCode.Z);
		Frames(1);
		Assert.Equal(poseState.Standing, Player.PoseState);
	}

	// Ctrl, then time to settle on the ground in the new pose.
	static void Crouch()
	{
		Key(KeyCode.LeftControl);
		Frames(30);
	}

	[Fact]
	public void AStandIsRefusedUnderALowCeiling()
	{
		// The 0.2-thick roof centred at y 1.2 spans 1.1 to 1.3, below the standing height of 2, so
		// the third Ctrl leaves the player Prone.
		Open("Level001", () => { var roof = new GameObject("Roof").AddComponent<BoxCollider>(); roof.size = new Vector3(4, 0.2f, 4); roof.transform.position = new Vector3(0, 1.2f, 0); });
		Crouch();
		Crouch();
		Crouch();
		Assert.Equal(poseState.Prone, Player.PoseState);
	}

	[Fact]
	public void LeanZoomPitchHeadBobAndSwayMoveTheView()
	{
		Open("Level001");
		Transform camera = Find("Main Camera").transform, weapon = Find("Weapon").transform;
		// Thirty frames of Q lean the camera to local x -0.5 with a roll of 3.5 degrees.
		Input.Press(KeyCode.Q);
		Frames(30);
		Input.Release(KeyCode.Q);
		Assert.Equal(-0.5f, camera.localPosition.x, 2);
		Assert.Equal(3.5f, camera.localEulerAngles.z, 2);
		Hold(KeyCode.Mouse1, 30);
		Assert.True(Get<Camera>("Main Camera").fieldOfView < 60);
		// A look of -100 settles at a pitch of 80 degrees.
		Look(0, -100);
		Assert.Equal(80f, camera.localEulerAngles.x, 1);
		// Snapshots before walking: thirteen frames of W must change the camera height through
		// head bob and the weapon's x through sway.
		Vector3 head = camera.localPosition, hand = weapon.localPosition;
		Hold(KeyCode.W, 13);
		Assert.NotEqual(head.y, camera.localPosition.y);
		Assert.NotEqual(hand.x, weapon.localPosition.x);
	}

	[Fact]
	public void LadderVolumesClimbAndWaterVolumesSwim()
	{
		Open("Level001");
		var player = Find("Player").transform;
		// x -4.5 lies in the ladder volume and x 6 in the water volume; each switches the pose
		// within two frames, and enough W carries the player out of the water to Standing.
		player.position = new Vector3(-4.5f, 1, 0);
		Frames(2);
		Assert.Equal(poseState.Climbing, Player.PoseState);
		Hold(KeyCode.W, 40);
		Assert.True(player.position.y > 1.5f);
		player.position = new Vector3(6, 1, 0);
		Frames(2);
		Assert.Equal(poseState.Swimming, Player.PoseState);
		Hold(KeyCode.W, 50);
		Assert.Equal(poseState.Swimming, Player.PoseState);
		Assert.True(player.position.z > 0.9f);
		Hold(KeyCode.W, 60);
		Assert.Equal(poseState.Standing, Player.PoseState);
	}

	[Fact]
	public void ThirdPersonCameraFollowsBehindThePlayer()
	{
		// The callback runs inside Open, so the style is set before play; the camera must end
		// behind the player below z -3.
		Open("Level001", () => Player.ControllerStyle = controllerStyle.Third_Person_Action);
		Frames(30);
		Vector3 camera = Find("Main Camera").transform.position;
		Assert.True(camera.z < -3);
		Assert.True(Get<Renderer>("Body").enabled);
		Assert.True(Find("HUD Reticule").activeSelf);
	}

	[Fact]
	public void RpgRightClickOnTheGroundWalksThePlayerThere()
	{
		Open("Level001", () => Player.ControllerStyle = controllerStyle.Third_Person_RPG);
		Frames(5);
		// A click right of centre and a little below mid height must hit ground at positive x and
		// z; 100 frames give the walk time to finish.
		Input.mousePosition = new Vector3(Screen.width * 0.75f, Screen.height * 0.4f, 0);
		Key(KeyCode.Mouse1);
		Frames(100);
		Vector3 p = Find("Player").transform.position;
		Assert.True(p.x > 0.5f && p.z > 0.5f);
	}

	[Fact]
	public void IsometricPlayerFacesTheMousePointOnTheGround()
	{
		Open("Level001", () => Player.ControllerStyle = controllerStyle.Isometric);
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2, 0);
		Frames(3);
		Assert.Equal(45f, Find("Main Camera").transform.eulerAngles.x, 1);
		float yaw = Find("Player").transform.eulerAngles.y;
		Assert.True(yaw > 45 && yaw < 135);
	}
}

public class InteractingTests : Play
{
	/// <summary>
	/// Look turns are relative: -45 faces the door, and a later +45 returns to straight ahead.
	/// </summary>
	static void FaceLeft() => Look(-45, 0);

	[Fact]
	public void FOnTheDoorInRangeWorksItAndTheReticuleShowsTheDoor()
	{
		Open("Level001");
		FaceLeft();
		var reticule = Get<GUITexture>("HUD Reticule");
		Assert.Equal("Reticule Door", reticule.texture.name);
		Assert.Equal(Color.green, reticule.color);
		Key(KeyCode.F);
		Frames(60);
		Assert.True(Get<FX_Door>("Door").IsOpen);
	}

	[Fact]
	public void OutOfRangeTheReticuleDimsAndFDoesNothing()
	{
		Open("Level001");
		// At x 1.5 the door is out of reach, so the reticule turns yellow and Return opens
		// nothing.
		Find("Player").transform.position = new Vector3(1.5f, 1, 0);
		FaceLeft();
		Assert.Equal(new Color(1, 1, 0), Get<GUITexture>("HUD Reticule").color);
		Key(KeyCode.Return);
		Frames(60);
		Assert.False(Get<FX_Door>("Door").IsOpen);
		Look(45, 0);
		Assert.Equal("Reticule", Get<GUITexture>("HUD Reticule").texture.name);
	}

	[Fact]
	public void ReturnOnAnActiveSwitchAndOnAnInteractiveObject()
	{
		Open("Level001", () =>
		{
			Get<FX_Activator>("Switch").ActStyle = actStyle.Active;
			Find("Enemy 1").GetComponent<FX_Object_Properties>().IsInteractive = true;
			Find("Enemy 1").transform.position = new Vector3(0, 1, 2);
		});
		// Turning right faces the switch made Active in setup; turning back faces the enemy placed
		// ahead at z 2, logged once on Return.
		Look(45, 0);
		Key(KeyCode.Return);
		Frames(60);
		Assert.True(Get<FX_Door>("Door").IsOpen);
		Look(-45, 0);
		Key(KeyCode.Return);
		Assert.Equal(1, Count("log Interact"));
	}
}

public class HudTests : Play
{
	[Fact]
	public void HudShowsClipsAndShotsAndHCostsHealthUntilGameOver()
	{
		Open("Level001");
		Assert.True(Drawn("    5          30/30"));
		Key(KeyCode.H);
		Assert.Equal(99, PlayerGUIControl.PlHealth);
		PlayerGUIControl.PlHealth = 1;
		Key(KeyCode.H);
		Assert.Equal("GameOver", Engine.Scene);
	}

	[Fact]
	public void FTogglesTheFlashlight()
	{
		Open("Level001");
		var beam = Find("Flashlight Beam");
		Key(KeyCode.F);
		Assert.True(beam.activeSelf);
		Key(KeyCode.F);
		Assert.False(beam.activeSelf);
	}

	[Fact]
	public void MouseLookTurnsClampsAndFreezesWhilePaused()
	{
		Open("Level001");
		// Negative pitch wraps in localEulerAngles, so 330 is -30 and 300 is -60; the second look
		// is clamped with rotationY at 60, and after Escape an opposite look leaves it at 60.
		var look = Get<_MouseLookJava>("Flashlight");
		Look(0, 2, 1);
		Assert.Equal(330f, look.transform.localEulerAngles.x, 2);
		Look(0, 10, 1);
		Assert.Equal(300f, look.transform.localEulerAngles.x, 2);
		Key(KeyCode.Escape);
		Look(0, -10, 1);
		Assert.Equal(60f, look.rotationY);
	}
}
