/*
 * Exercises the level's doors, switches, enemies, teleporters, pad, ammo pickup, a projectile and
 * the saved music volume, through direct calls and scripted movement. DoorTests detaches the door
 * from its switch in setup and drives it with DoorManagerUser. SwitchTests walks the player into
 * the switch and checks the door, lamp and switch look. Destroyed objects are checked with ==,
 * which Unity overloads so that a destroyed object compares equal to null.
 */
using UnityEngine;
using Xunit;

public class DoorTests : Play
{
	/// <summary>
	/// Looked up on each access, so after a second Open in one test it refers to the newly opened
	/// level's door.
	/// </summary>
	static FX_Door Door => Get<FX_Door>("Door");

	// The level's door without its switch, changed as the test needs.
	static void OpenDoor(System.Action<FX_Door> change) => Open("Level001", () =>
	{
		// With an empty array the switch has no door, so only the test's own calls move it.
		Get<FX_Activator>("Switch").DoorObject = new GameObject[0];
		change(Door);
	});

	[Fact]
	public void HingeDoorSwingsToOpenAmountOverFramesAndBack()
	{
		OpenDoor(d => { d.SoundDoorOpen = new AudioClip("Door Open"); d.SoundDoorClose = new AudioClip("Door Close"); });
		// Ten frames into the swing the door is at 19.8 degrees and not yet IsOpen; by sixty it is
		// at 90 and open. A second call swings it back to 0, and each sound plays once.
		Door.DoorManagerUser();
		Frames(10);
		Assert.False(Door.IsOpen);
		Assert.Equal(19.8f, Door.transform.localEulerAngles.y, 1);
		Frames(50);
		Assert.True(Door.IsOpen);
		Assert.Equal(90f, Door.transform.localEulerAngles.y);
		Door.DoorManagerUser();
		Frames(60);
		Assert.False(Door.IsOpen);
		Assert.Equal(0f, Door.transform.localEulerAngles.y);
		Assert.Equal((1, 1), (Count("sound Door Open"), Count("sound Door Close")));
	}

	[Fact]
	public void NegativeHingeAndSlideDoorsReachOpenAmount()
	{
		// localEulerAngles reports 0 to 360, so an OpenAmount of -90 reads as 270.
		OpenDoor(d => d.OpenAmount = -90);
		Door.DoorManagerUser();
		Frames(60);
		Assert.Equal((true, 270f), (Door.IsOpen, Door.transform.localEulerAngles.y));
		Door.DoorManagerUser();
		Frames(60);
		Assert.Equal((false, 0f), (Door.IsOpen, Door.transform.localEulerAngles.y));

		// For a vertical slide the open y equals OpenAmount, 3, and closing returns the door to y
		// 1.
		OpenDoor(d => { d.DoorType = doorType.Slide_Vertical; d.OpenAmount = 3; d.OpenSpeed = 2; });
		Door.DoorManagerUser();
		Frames(60);
		Assert.Equal((true, 3f), (Door.IsOpen, Door.transform.localPosition.y));
		Door.DoorManagerUser();
		Frames(60);
		Assert.Equal((false, 1f), (Door.IsOpen, Door.transform.localPosition.y));
	}

	[Fact]
	public void AnimationDoorPlaysDoorOpenAndDoorClose()
	{
		OpenDoor(d =>
		{
			d.DoorControl = doorControl.Animation_File;
			var clips = d.gameObject.AddComponent<Animation>();
			clips.AddClip(new AnimationClip("open"), "DoorOpen");
			clips.AddClip(new AnimationClip("close"), "DoorClose");
		});
		// With Animation_File control, IsOpen flips without any frames passing, and each call
		// plays its clip once.
		Door.DoorManagerUser();
		Assert.True(Door.IsOpen);
		Door.DoorManagerUser();
		Assert.Equal(1, Count("animation DoorOpen"));
		Assert.Equal(1, Count("animation DoorClose"));
	}

	[Fact]
	public void ALockedDoorOnlyPlaysItsLockedSound()
	{
		// A locked door plays the locked sound once and stays shut even after 60 frames.
		OpenDoor(d => d.IsLocked = true);
		Door.DoorManagerUser();
		Frames(60);
		Assert.False(Door.IsOpen);
		Assert.Equal(1, Count("sound Door Locked"));
	}

	[Fact]
	public void AnOpenDoorClosesByItselfAfterCloseTimer()
	{
		// With CloseTimer 1 the door is still open after 100 frames and has shut by 160.
		OpenDoor(d => { d.AutoCloseDoor = true; d.CloseTimer = 1; });
		Door.DoorManagerUser();
		Frames(100);
		Assert.True(Door.IsOpen);
		Frames(60);
		Assert.False(Door.IsOpen);
	}

	[Fact]
	public void KeepOpenLetsTheSwitchOpenTheDoorButNotCloseIt()
	{
		// With KeepOpen, the first toggle opens the door to 90 degrees and the second leaves it
		// there.
		Open("Level001", () => Door.KeepOpen = true);
		var toggle = Get<FX_Activator>("Switch");
		toggle.TogglePassive();
		Frames(60);
		toggle.TogglePassive();
		Frames(60);
		Assert.True(Door.IsOpen);
		Assert.Equal(90f, Door.transform.localEulerAngles.y);
	}
}

public class SwitchTests : Play
{
	/// <summary>
	/// Seventy frames of D carry the player right into the switch's trigger.
	/// </summary>
	static void WalkIntoTheSwitch() => Hold(KeyCode.D, 70);

	[Fact]
	public void APassiveSwitchWorksItsDoorLampAndColourByWalkingIntoIt()
	{
		Open("Level001");
		// Layer 2 is Unity's built-in Ignore Raycast layer. Walking in opens the door, lights the
		// lamp and turns the switch green.
		Assert.Equal(2, Find("Switch").layer);
		WalkIntoTheSwitch();
		Frames(60);
		Assert.True(Get<FX_Door>("Door").IsOpen);
		Assert.True(Get<Light>("Lamp").enabled);
		Assert.Equal(Color.green, Get<Renderer>("Switch").material.color);
	}

	[Fact]
	public void AResetSwitchTurnsBackAfterItsTimer()
	{
		var on = new Texture2D("on");
		var off = new Texture2D("off");
		Open("Level001", () =>
		{
			var toggle = Get<FX_Activator>("Switch");
			// With Reset and Change_Texture, walking in shows the on texture at once; within 60
			// frames the switch is back to off and the lamp is dark.
			toggle.HandleAct = handleAct.Reset;
			toggle.LookState = lookState.Change_Texture;
			toggle.ActiveText = on;
			toggle.InActiveText = off;
		});
		WalkIntoTheSwitch();
		Assert.Same(on, Get<Renderer>("Switch").material.mainTexture);
		Frames(60);
		Assert.False(Get<Light>("Lamp").enabled);
		Assert.Same(off, Get<Renderer>("Switch").material.mainTexture);
	}

	[Fact]
	public void ASecondarySwitchForwardsToItsPrimary()
	{
		Open("Level001", () =>
		{
			// A passive trigger at x -1.5 that thirty frames of A reach; with UseMultiAct the
			// primary switch works the door and lamp while the second switch marks itself
			// activated.
			var second = new GameObject("Second Switch").AddComponent<BoxCollider>();
			second.isTrigger = true;
			second.transform.position = new Vector3(-1.5f, 1, 0);
			second.gameObject.AddComponent<Renderer>();
			second.gameObject.AddComponent<FX_Activator>().ActStyle = actStyle.Passive;
			var primary = Get<FX_Activator>("Switch");
			primary.UseMultiAct = true;
			primary.Activator2 = second.gameObject;
		});
		Hold(KeyCode.A, 30);
		Frames(60);
		Assert.True(Get<FX_Door>("Door").IsOpen);
		Assert.True(Get<Light>("Lamp").enabled);
		Assert.True(Field<bool>(Get<FX_Activator>("Second Switch"), "IsActivated"));
	}
}

public class LevelTests : Play
{
	[Fact]
	public void ADestroyedEnemyLeavesItsEffectAndReplacementAndCountsAKill()
	{
		Open("Level001");
		var enemy = Get<FX_Object_Properties>("Enemy 1");
		// Condition 0 destroys the enemy within a frame, leaving Dead Enemy and Explosion clones,
		// one explosion sound and a kill count of 1; the explosion clears 60 frames later.
		enemy.Condition = 0;
		Frames(1);
		Assert.True(enemy == null);
		Assert.NotNull(Find("Dead Enemy(Clone)"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.Equal(1, Count("sound Explosion"));
		Assert.Equal(1, TeleportCreate.DestroyEnemy);
		Frames(60);
		Assert.Null(Find("Explosion(Clone)"));
	}

	[Fact]
	public void ARemovedEnemyIsNoKill()
	{
		// With DestroyEvent.Remove, a condition below zero removes the enemy with no replacement
		// and no kill counted.
		Open("Level001", () => Get<FX_Object_Properties>("Enemy 1").OnDestroy = DestroyEvent.Remove);
		Get<FX_Object_Properties>("Enemy 1").Condition = -5;
		Frames(1);
		Assert.Null(Find("Enemy 1"));
		Assert.Null(Find("Dead Enemy(Clone)"));
		Assert.Equal(0, TeleportCreate.DestroyEnemy);
	}

	[Fact]
	public void KillingTheEnemiesSpawnsTheTeleporterThatLoadsTheNextLevel()
	{
		Open("Level001");
		// One kill is not enough: the teleporter appears only after both enemies are destroyed,
		// the Teleport Spawn object goes, and walking forward loads Level002.
		Get<FX_Object_Properties>("Enemy 1").Condition = 0;
		Frames(2);
		Assert.Null(Find("Teleporter(Clone)"));
		Get<FX_Object_Properties>("Enemy 2").Condition = 0;
		Frames(2);
		Assert.NotNull(Find("Teleporter(Clone)"));
		Assert.Null(Find("Teleport Spawn"));
		Hold(KeyCode.W, 150);
		Assert.Equal("Level002", Engine.Scene);
	}

	[Fact]
	public void TheLastLevelsTeleporterLoadsTheEnd()
	{
		// EnemyCount 0 spawns the teleporter within a frame; stepping onto it at z 6 loads
		// LevelEnd.
		Open("Level005", () => Get<TeleportCreate>("Teleport Spawn").EnemyCount = 0);
		Frames(1);
		Find("Player").transform.position = new Vector3(0, 1, 6);
		Frames(2);
		Assert.Equal("LevelEnd", Engine.Scene);
	}

	[Fact]
	public void ThePadMovesThePlayerToItsDestinationOnF()
	{
		Open("Level001");
		// Sixty frames of S back the player onto the pad near z -1, and F moves it to (0, 1, -10)
		// on the same step.
		Hold(KeyCode.S, 60);
		Assert.Equal(-1f, Find("Player").transform.position.z, 1);
		Key(KeyCode.F);
		Assert.Equal(new Vector3(0, 1, -10), Find("Player").transform.position);
	}

	[Fact]
	public void TheAmmoPickupAddsFiveSpareClipsOnceAndGoes()
	{
		Open("Level001");
		var ammo = Find("Ammo");
		// Walking onto the pickup raises the spare clips from 5 to 10, plays one sound and removes
		// the pickup.
		Hold(KeyCode.W, 60);
		Assert.Equal(10, FX_Weapon_Linecast.ClipCount);
		Assert.Equal(1, Count("sound Ammo Pickup"));
		Assert.True(ammo == null);
	}

	[Fact]
	public void AProjectileFliesToTheFirstThingInItsPathAndGoes()
	{
		Open("Level001");
		// Spawned at y 1.7 facing +z, the bullet is at z 6 after one frame and destroyed on the
		// next.
		var bullet = (GameObject)Object.Instantiate(Gun.ProjectilePrimary, new Vector3(0, 1.7f, 0), Quaternion.identity);
		Frames(1);
		Assert.Equal(6f, bullet.transform.position.z, 3);
		Frames(1);
		Assert.True(bullet == null);
	}

	[Fact]
	public void MusicTakesTheSavedVolume()
	{
		// A saved 40 gives a music volume of 0.4.
		PlayerPrefs.SetFloat("AudioVolum", 40);
		Open("Level001");
		Assert.Equal(0.4f, Get<AudioSource>("Music").volume);
	}
}
