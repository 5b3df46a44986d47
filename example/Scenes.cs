// The host's part: one builder for each scene the game loads, placing the game's real classes on objects as
// the engine's scene files would. Art (sounds, textures, fonts, skins, clips) is blank named placeholders.
// In a level the player stands at the origin facing +z; ahead are the pickup, the teleporter's spawn point and
// the enemies, to the left the door and the ladder, to the right the switch, its lamp and the water, behind the pad.
using UnityEngine;

/// <summary>
/// Fills Engine.Scenes with one builder per scene name; Engine.Open clears the old objects, runs
/// the builder, then wakes the roots it made, so a builder only creates and wires objects.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["Help"] = () =>
		{
			var help = Make("Help", Vector3.zero).AddComponent<Help>();
			help.guiHelp = new GUISkin("Help Skin");
			help.guiHelpRus = new GUISkin("Help Skin Rus");
		};
		Engine.Scenes["GameOver"] = () =>
		{
			var over = Make("Game Over", Vector3.zero).AddComponent<Gameover>();
			over.guiGO = new GUISkin("Game Over Skin");
			over.pauseMenuFont = new Font("Menu Font");
			over.pauseMenuFontRus = new Font("Menu Font Rus");
		};
		Engine.Scenes["LevelEnd"] = () =>
		{
			var end = Make("Game End", Vector3.zero).AddComponent<GameEnd>();
			end.guiGE = new GUISkin("Game End Skin");
			end.pauseMenuFont = new Font("Menu Font");
			end.pauseMenuFontRus = new Font("Menu Font Rus");
			end.gameObject.AddComponent<FogFade>();
		};
		// Every level is built alike; only the component type put on the teleporter changes, from
		// TeleporttoL2 for Level001 to TeleporttoLEnd for Level005.
		Engine.Scenes["Level001"] = () => Level(typeof(TeleporttoL2));
		Engine.Scenes["Level002"] = () => Level(typeof(TeleporttoL3));
		Engine.Scenes["Level003"] = () => Level(typeof(TeleporttoL4));
		Engine.Scenes["Level004"] = () => Level(typeof(TeleporttoL5));
		Engine.Scenes["Level005"] = () => Level(typeof(TeleporttoLEnd));
	}

	/// <summary>
	/// The tag and layer are set in the initializer, and the parent is attached before
	/// localPosition is set, so the position is taken relative to the parent when there is one.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged", int layer = 0)
	{
		var go = new GameObject(name) { tag = tag, layer = layer };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Returns the object rather than the collider, so further calls such as AddComponent can be
	/// chained onto it.
	/// </summary>
	static GameObject Box(GameObject go, Vector3 size, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// The component goes on a template that Engine.Prefab keeps out of the scene's object list, so
	/// it doesn't run until it is copied.
	/// </summary>
	static T Prefab<T>(string name) where T : Component => Engine.Prefab(name).AddComponent<T>();

	static void MainMenu()
	{
		var menu = Make("Main Menu", Vector3.zero).AddComponent<MainMenu1>();
		menu.pauseMenuFont = new Font("Menu Font");
		menu.pauseMenuFontRus = new Font("Menu Font Rus");
		menu.guiStyle = new GUISkin("Menu Skin");
		menu.guiStyleRus = new GUISkin("Menu Skin Rus");
		menu.resolStyle = new GUISkin("Resolution Skin");
		menu.textGUI = Make("Title", new Vector3(0.5f, 0.9f, 0)).AddComponent<GUIText>();
		Make("Game Manager", Vector3.zero).AddComponent<FX_Game_Mgr>();
	}

	static void Level(System.Type nextLevelTeleporter)
	{
		// The player: a capsule two high standing on the ground, with its camera targets, camera, weapon and flashlight.
		var player = Make("Player", new Vector3(0, 1, 0), tag: "Player");
		player.AddComponent<CharacterController>().radius = 0.4f;
		// Children of the player are placed relative to it: with the player at height 1, the 1P
		// target sits at 1.7 and the prone position at 0.5.
		var targets = Make("Camera Targets", Vector3.zero, player);
		Make("Camera Target 1P", new Vector3(0, 0.7f, 0), targets);
		Make("Camera Target 3P", new Vector3(0, 0.6f, 0), targets);
		Make("Camera Crouch Pos", new Vector3(0, 0.1f, 0), targets);
		Make("Camera Prone Pos", new Vector3(0, -0.5f, 0), targets);
		var camera = Make("Main Camera", new Vector3(0, 0.7f, 0), player).AddComponent<Camera>();
		var body = Make("Body", Vector3.zero, player).AddComponent<Renderer>();
		body.enabled = false;

		var weapon = Make("Weapon", new Vector3(0.3f, 0.4f, 0.5f), player);
		weapon.AddComponent<AudioSource>();
		weapon.AddComponent<LineRenderer>();
		var muzzle = Make("Muzzle", new Vector3(0, 0, 0.5f), weapon).transform;
		var gun = weapon.AddComponent<FX_Weapon_Linecast>();
		gun.UsingFXCamera = true;
		gun.AllowShootingStyle = FX_Weapon_Linecast.allowShootingStyle.Single_Burst_X3_Auto;
		gun.EnableRecoil = true;
		// One transform serves as muzzle, chamber and laser emitter, half a unit ahead of the
		// weapon.
		gun.WeaponMuzzle = gun.WeaponChamber = gun.LaserEmitter = muzzle;
		gun.EnableLaser = true;
		// The laser dot has no parent, so it starts at the world origin.
		gun.LaserDot = Make("Laser Dot", Vector3.zero).transform;
		gun.SoundShoot = new AudioClip("Shot");
		gun.SoundReload = new AudioClip("Reload");
		gun.SoundOutOfAmmo = new AudioClip("Empty Click");
		var flash = Prefab<AutoDestroy>("Muzzle Flash");
		flash.time = 0.05f;
		gun.EffectMuzzleFlash = flash.gameObject;
		var bullet = Prefab<FX_SFX>("Bullet");
		bullet.SpecialEffectType = specialEffectType.SimulatedProjectile;
		gun.ProjectilePrimary = bullet.gameObject;
		gun.HitEffectDefault = Prefab<AutoDestroy>("Hit Effect").gameObject;
		gun.HitEffectNPC = Prefab<AutoDestroy>("Blood Effect").gameObject;
		// The chained assignment gives both hit effect templates a time of 0.5.
		gun.HitEffectDefault.GetComponent<AutoDestroy>().time = gun.HitEffectNPC.GetComponent<AutoDestroy>().time = 0.5f;
		gun.HitDecalNPC = new[] { Engine.Prefab("Blood Decal") };

		var look = player.AddComponent<FX_Character_Controller>();
		look.PlayerCameraT = camera.transform;
		look.PlayerRenderer = body.gameObject;
		look.ActiveWeapon = weapon.transform;
		// Chained assignments set all four flags true; the next line does the same for four more.
		look.ParentWeapon = look.EnableJumping = look.EnableProne = look.EnableLean = true;
		look.AllowZoom = look.SmoothZoom = look.EnableHeadBob = look.EnableSway = true;
		look.ReticuleOpt = reticuleOpt.Replace_Texture;
		look.ReticuleDefault = new Texture2D("Reticule");
		look.ReticuleIntA = new Texture2D("Reticule Switch");
		look.ReticuleIntD = new Texture2D("Reticule Door");
		look.ReticuleIntI = new Texture2D("Reticule Use");
		look.ReticuleColorD = Color.white;
		look.ReticuleColorDI = new Color(1, 1, 0);
		look.ReticuleColorI = Color.green;
		player.AddComponent<PlayerGUIControl>().guiHealth = new GUISkin("Health Skin");
		var pause = player.AddComponent<PauseMenu>();
		pause.guiStyle = new GUISkin("Pause Skin");
		pause.guiStyleRus = new GUISkin("Pause Skin Rus");

		var flashlight = Make("Flashlight", new Vector3(0, 0.6f, 0.2f), player);
		flashlight.AddComponent<PlayerFleshLight>();
		flashlight.AddComponent<_MouseLookJava>().axes = RotationAxes.MouseY;
		// The beam's object starts inactive while the flashlight object itself stays active.
		Make("Flashlight Beam", Vector3.zero, flashlight).AddComponent<Light>().gameObject.activeSelf = false;

		// The ground, the pickup, the teleporter's spawn point and two enemies in the line of fire.
		Box(Make("Ground", new Vector3(0, -0.5f, 10), tag: "Ground", layer: 14), new Vector3(40, 1, 60));
		// The ground box is centred at -0.5 and is 1 high, so its top is at 0; this 0.6 trigger
		// cube at 0.5 spans 0.2 to 0.8, 2.5 ahead of the player.
		Box(Make("Ammo", new Vector3(0, 0.5f, 2.5f), layer: 2), new Vector3(0.6f, 0.6f, 0.6f), true)
			.AddComponent<AmmoPic>().picSound = new AudioClip("Ammo Pickup");
		// The teleporter is a template rather than a scene object, so it stays out of the level
		// until copied; its EnemyCount of 2 matches the two enemies built below.
		var teleporter = Box(Engine.Prefab("Teleporter"), new Vector3(2, 2, 2), true);
		teleporter.layer = 2;
		teleporter.AddComponent(nextLevelTeleporter);
		var spawn = Make("Teleport Spawn", new Vector3(0, 1, 6)).AddComponent<TeleportCreate>();
		spawn.Telep = teleporter;
		spawn.EnemyCount = 2;
		var blast = Prefab<FX_SFX>("Explosion");
		blast.gameObject.AddComponent<AudioSource>();
		blast.PlaySoundEffect = true;
		blast.SoundEffect = new AudioClip("Explosion");
		var dead = Prefab<Renderer>("Dead Enemy").gameObject;
		for (int i = 0; i < 2; i++)
		{
			// Enemies stand at z 10 and 12, one behind the other straight ahead of the origin,
			// each a solid 1x2x1 box.
			var enemy = Box(Make("Enemy " + (i + 1), new Vector3(0, 1, 10 + 2 * i)), new Vector3(1, 2, 1)).AddComponent<FX_Object_Properties>();
			enemy.Condition = 15;
			enemy.IsDestructible = enemy.UseDestroyEffect = true;
			enemy.DestroyEffect = blast.gameObject;
			enemy.OnDestroy = DestroyEvent.Replace;
			enemy.ReplaceObject = dead;
		}

		// A hinge door worked by a passive switch that also lights a lamp.
		var door = Box(Make("Door", new Vector3(-2.5f, 1, -0.6f)), new Vector3(0.1f, 2, 1.2f));
		// Shifting the collider centre 0.6 along z puts the object's origin at one edge: the box
		// spans local z 0 to 1.2, world z -0.6 to 0.6, so turning about that origin swings the
		// door like a hinged leaf.
		door.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0.6f);
		door.AddComponent<AudioSource>();
		var hinge = door.AddComponent<FX_Door>();
		hinge.DoorControl = doorControl.Script;
		hinge.OpenAmount = 90;
		hinge.OpenSpeed = 90;
		hinge.SoundDoorLocked = new AudioClip("Door Locked");
		var lamp = Make("Lamp", new Vector3(2.5f, 3, 0)).AddComponent<Light>();
		// The lamp starts off.
		lamp.enabled = false;
		lamp.gameObject.AddComponent<FX_Light>();
		// The switch mirrors the door on the right side, at x 2.5, and is a trigger so it doesn't
		// block movement.
		var button = Box(Make("Switch", new Vector3(2.5f, 1, 0)), new Vector3(0.5f, 2, 0.5f), true);
		button.AddComponent<Renderer>().material.color = Color.red;
		var toggle = button.AddComponent<FX_Activator>();
		toggle.ActStyle = actStyle.Passive;
		toggle.DoorController = toggle.LightController = true;
		toggle.DoorObject = new[] { door };
		toggle.LightObject = new[] { lamp };
		toggle.ActiveColor = Color.green;
		toggle.InACtiveColor = Color.red;

		// The pad behind, a ladder further left, water further right, and the music.
		var pad = Box(Make("Teleport Pad", new Vector3(0, 0.5f, -2), layer: 2), new Vector3(1.5f, 1, 1.5f), true).AddComponent<FX_Teleporter>();
		pad.destination = Make("Pad Destination", new Vector3(0, 1, -10)).transform;
		var ladder = Box(Make("Ladder", new Vector3(-6, 3, 0), tag: "Ladder", layer: 2), new Vector3(1, 6, 3), true);
		// Turned 270 degrees about y, the box's 3-long local z side lies along world x, spanning x
		// -7.5 to -4.5, and its 1-thick side along z.
		ladder.transform.eulerAngles = new Vector3(0, 270, 0);
		// The water volume spans y 0 to 2 and the surface slab y 1.8 to 2.2, so the slab straddles
		// the water's top.
		Box(Make("Water", new Vector3(6, 1, 0), tag: "Water", layer: 2), new Vector3(3, 2, 3), true);
		Box(Make("Water Surface", new Vector3(6, 2, 0), tag: "WaterSurface", layer: 2), new Vector3(3, 0.4f, 3), true);
		Make("Music", Vector3.zero).AddComponent<AudioSource>().gameObject.AddComponent<AudioVolume>();
	}
}
